/*
 * Builds the app's Shell from its XAML markup when constructed.
 */
namespace mauiNET8PsychicMiniGames
{
	public partial class AppShell : Shell
	{
		public AppShell()
		{
			InitializeComponent();
		}
	}
}
