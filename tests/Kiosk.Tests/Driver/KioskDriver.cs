using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebApp;

// Runs the kiosk form and, once it shows, calls its public methods as its page would (args: a scenario).
internal static class KioskDriver
{
    [STAThread]
    private static void Main(string[] args)
    {
        MainForm form = new MainForm();
        form.Shown += async (s, e) =>
        {
            try { await Run(form, args); }
            catch (Exception ex) { Console.WriteLine("error: " + ex.Message); }
            Console.Out.Flush();
            form.closeApplication();
        };
        Application.Run(form);
    }

    private static async Task Run(MainForm form, string[] a)
    {
        switch (a[0])
        {
            case "price":
                form.startPrice("127.0.0.1", a[1], "asp01", "01", "1");
                for (int i = 0; i < 50 && form._priceRecieve == 100; i++) await Task.Delay(100);
                Console.WriteLine("price frames " + (form._priceRecieve - 100));
                break;
            case "bid":
                Console.WriteLine(form.ousatsuConnect("127.0.0.1", a[1], a[2], "7", "0"));
                await Task.Delay(1000);
                form.stageSelect("01", "3");
                form.ousatsuSend("5", "1200", "2");
                form.choseiSend("5", "300", "2");
                await Task.Delay(500);
                break;
            case "audio":
                form.audioStart("127.0.0.1", "9000", "3", "1", "0", "asp01", "01", "2");
                form.setAudioMute("1");
                form.audioStop();
                break;
            case "keypad":
            case "download":
                if (a[0] == "download") form.download(a[1], a[2]);
                await Task.Delay(2000);
                break;
            case "version":
                Console.WriteLine("file " + form.getFileVersion("WebApp.exe") + " product " + form.getProductVersion("WebApp.exe"));
                break;
        }
    }
}
