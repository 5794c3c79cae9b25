/*
 * Drives the account pages of the fax site as signed-in user 2: a bill after a sent fax, profile,
 * password, refused-number and reminder settings through UserAjax calls, and greeting upload and
 * speech synthesis. Each test opens its own session and disposes it at the end.
 */
using System.Text.RegularExpressions;

namespace Fax.Tests;

public class AccountTests
{
    [Fact]
    public async Task BillsShowTheYearsFeesAndTheMonthsFaxes()
    {
        using var site = await FaxSite.SignIn(2);
        await site.SendText("01079990006", "Billed");
        // The SingleSend list is queried for the current month in yyyyMM form, the month in which
        // the fax just went out.
        var month = DateTime.Now.ToString("yyyyMM");
        await site.Until($"MoreService/SingleSend.aspx?yyyyMM={month}", h => h.Contains("01079990006"));
        await site.Get("MoreService/Bills.aspx");
        // The fee cell must start with a nonzero digit, optionally after "0" and ".": "0.10" and
        // "5.00" match, while "0.00" and "0.05" do not.
        Assert.Matches("<td id=\"single\">0?\\.?[1-9]", site.Html);
        await site.Get("MoreService/IBUserStockList.aspx");
        Assert.Contains("recharge", site.Html);
    }

    [Fact]
    public async Task SettingsAreSavedAndChecked()
    {
        using var site = await FaxSite.SignIn(2);
        Assert.Equal("success", (await site.Ajax("UserAjax", "UpUsersInfo", new { UserName = "Demo User", PostCode = "100000", Address = "2 Demo Road", IdentityCard = "",
            Mobile = "13800000002", HomePhone = "", JobPhone = "", Email = "user@mail.example", Fax = "", sender = "Sender Two", sendercompany = "Two Ltd" })).GetString());
        Assert.Contains("Sender Two", (await site.Ajax("UserAjax", "GetUserSetBasicInfo")).GetString());
        // password: the old one must match (MD5), the new one twice
        Assert.Equal(1, (await site.Ajax("UserAjax", "UpUseridPass", new { oldpass = "wrong", password1 = "abc", password2 = "abc" })).GetInt32());
        // The new password equals the old one, so a success leaves the account's password as it
        // was for the other tests.
        Assert.Equal(0, (await site.Ajax("UserAjax", "UpUseridPass", new { oldpass = "123456", password1 = "123456", password2 = "123456" })).GetInt32());
        // refused numbers
        Assert.Equal(1, (await site.Ajax("UserAjax", "AddRefuseFaxNum", new { callernum = "01055550001" })).GetInt32());
        // After a successful add (1), the existence check for that same number gives 0.
        Assert.Equal(0, (await site.Ajax("UserAjax", "FaxUserRejectNumExist", new { line_num = "01055550001" })).GetInt32());
        Assert.Contains(">01055550001</td>", (await site.Ajax("UserAjax", "GetUserSetRejectFaxNumInfo")).GetString());
        // reminder numbers: at most five
        for (int i = 0; i < 6; i++) await site.Ajax("UserAjax", "DeleteFaxUserSms", new { RemindItem = "1390000000" + i });
        var added = new List<int>();
        for (int i = 0; i < 6; i++) added.Add((await site.Ajax("UserAjax", "AddFaxUserSms", new { RemindItem = "1390000000" + i })).GetInt32());
        // With the limit at five, six adds give five 1s and then a 0.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 0 }, added);
        Assert.Equal(1, (await site.Ajax("UserAjax", "DeleteFaxUserSms", new { RemindItem = "13900000000" })).GetInt32());
        // The second delete of the same number finds nothing and gives 0.
        Assert.Equal(0, (await site.Ajax("UserAjax", "DeleteFaxUserSms", new { RemindItem = "13900000000" })).GetInt32());
        // a reminder address with an apostrophe keeps a working delete link
        await site.Ajax("UserAjax", "AddFaxUserEmail", new { RemindItem = "o'brien@mail.example" });
        Assert.Contains("FaxUserEmailList_Delete('o\\u0027brien@mail.example')", (await site.Ajax("UserAjax", "GetUserSetEmailInfo")).GetString());
        Assert.Equal(1, (await site.Ajax("UserAjax", "DeleteFaxUserEmail", new { RemindItem = "o'brien@mail.example" })).GetInt32());
    }

    [Fact]
    public async Task VoiceGreetingsAreUploadedAndSpoken()
    {
        using var site = await FaxSite.SignIn(2);
        // The "v" plus at most eight digits from the clock makes a name unlikely to match an
        // upload from an earlier run.
        var name = "v" + DateTime.Now.Ticks % 100000000;
        await site.Get("ParamterSet/UpLoadVoice.aspx");
        // An .mp3 upload must be refused with the message that only Wav is supported.
        await site.Post(new() { ["btnSubmit"] = "上传" }, new() { ["voiceFileUpload"] = ("hello.mp3", FaxSite.Bytes("not a wave")) });
        Assert.Contains("只支持Wav", site.Html);
        var wav = new List<byte>();
        void Add(string s) => wav.AddRange(System.Text.Encoding.ASCII.GetBytes(s));
        // Builds a 44-byte header and 800 data bytes: the RIFF size 36 + 800 counts everything
        // after its own field, then a 16-byte fmt chunk.
        Add("RIFF"); wav.AddRange(BitConverter.GetBytes(36 + 800)); Add("WAVEfmt "); wav.AddRange(BitConverter.GetBytes(16));
        // Format tag 6, one channel, 8000 samples per second and 8000 bytes per second.
        wav.AddRange(BitConverter.GetBytes((short)6)); wav.AddRange(BitConverter.GetBytes((short)1)); wav.AddRange(BitConverter.GetBytes(8000)); wav.AddRange(BitConverter.GetBytes(8000));
        // One byte per sample and 8 bits, then a data chunk of 800 zero bytes, which is 0.1 second
        // of audio at 8000 bytes per second.
        wav.AddRange(BitConverter.GetBytes((short)1)); wav.AddRange(BitConverter.GetBytes((short)8)); Add("data"); wav.AddRange(BitConverter.GetBytes(800)); wav.AddRange(new byte[800]);
        await site.Post(new() { ["btnSubmit"] = "上传" }, new() { ["voiceFileUpload"] = (name + ".wav", wav.ToArray()) });
        Assert.Contains("提交成功", site.Html);
        Assert.Contains($">{name}.wav</td>", site.Html);
        // The synthesized file is named after the upload with a "t" added, so both can be told
        // apart in the list.
        await site.Post(new() { ["btnBeen"] = "合成", ["txtFileName"] = name + "t", ["txtFileContent"] = "Welcome to our fax line", ["DropDownListVoiceType"] = "1" }, new());
        Assert.Contains("语音合成请求提交成功", site.Html);
        Assert.Contains($">{name}t.wav</td>", site.Html);
    }
}
