// The start: `dotnet run --project stubs/AndroidHost`, then one command a line on standard input.
using AndroidHost;

var screen = Console.Out;
var phone = Phone.Start();
screen.WriteLine("started; commands: show, tap X, type X text, back, sleep, resume, wait N, mediation, quit");
string? line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    try
    {
        switch (words[0])
        {
            case "show":
                screen.Write(phone.Show());
                break;
            case "tap":
                phone.Tap(line.Trim().Substring(4));
                break;
            case "type":
                phone.Type(words[1], words.Length > 2 ? words[2] : "");
                break;
            case "back":
                // A real phone finishes the activity when back is not handled; this host only
                // prints that and keeps running.
                screen.WriteLine(phone.Back() ? "back handled" : "back not handled: the activity finishes");
                break;
            case "sleep":
                phone.Sleep();
                break;
            case "resume":
                phone.Resume();
                break;
            case "wait":
                phone.Wait(int.Parse(words[1]));
                break;
            case "mediation":
                MediationExample.Run(phone, screen);
                break;
            case "quit":
                return;
            default:
                screen.WriteLine("unknown command: " + words[0]);
                break;
        }
    }
    catch (Exception e)
    {
        screen.WriteLine("error: " + e.Message);
    }
}
