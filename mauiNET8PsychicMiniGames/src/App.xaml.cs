namespace mauiNET8PsychicMiniGames
{
	public partial class App : Application
	{
        /// <summary>
        /// Music stops and the loops pause together. The loops notice the pause within about 1 s,
        /// once their current pass ends.
        /// </summary>
        protected override void OnSleep()
        {
            GlobalVariables.Log("On Sleep called");
            GlobalVariables.StopBGMusic();
            GlobalVariables.IsAnimationPaused = true; // ⏸️ Stop animation loop
            base.OnSleep();
        }

        /// <summary>
        /// The reverse of OnSleep: music restarts and the animation loops resume.
        /// </summary>
        protected override void OnResume()
		{
			// Log to Android Debugger
			System.Console.WriteLine("On Resume called"); // debug log to the console

			GlobalVariables.PlayBGMusic();
			GlobalVariables.IsAnimationPaused = false; // ✅ Resume animation loop
			base.OnResume();
		}

		// constructor
		public App()
		{
			InitializeComponent();

            MainPage = new AppShell();
		}
	}
}
