// Stand-in for the fax server and the text-to-speech server (outside hosts that dial out, render
// documents and answer voice requests). Registered in the fax site's web.config as an http module,
// it runs every two seconds in the site's process:
//  - group jobs (Fax_Send_Job_Bill, Sts 111, approved or needing no approval) become one fax row per
//    number of the address-book group or of the uploaded "name;fax" list;
//  - fax rows (Fax_Send_Bill, Sts 111, due) are rendered to a TIFF beside their files, then marked
//    sent (1) with pages and fee charged to the account, or failed (2) when the number is empty;
//  - previews (Fax_Send_Preview) get their rendered TIFF (FaxTifUri);
//  - text-to-speech requests (Fax_TTS_Request) get a WAV file (A-law, 8 kHz) in SrcFilePath;
//  - received faxes whose file is missing get a TIFF with their caller and subject.
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using Fax.SQLServerDAL;

namespace FaxServer
{
    public class FaxServerModule : IHttpModule
    {
        static Timer timer;
        static int busy;

        public void Init(HttpApplication app)
        {
            if (timer == null) timer = new Timer(_ => Tick(), null, 2000, 2000);
        }

        public void Dispose() { }

        static string Root { get { return ConfigurationManager.AppSettings["FilePath"]; } }

        public static void Tick()
        {
            if (Interlocked.Exchange(ref busy, 1) == 1) return;
            try
            {
                ExpandJobs();
                SendFaxes();
                Previews();
                Speech();
                Received();
            }
            catch (Exception e)
            {
                log4net.LogManager.GetLogger("FileError").Error("fax server stand-in", e);
            }
            finally { busy = 0; }
        }

        static void ExpandJobs()
        {
            Each("SELECT * FROM Fax_Send_Job_Bill WHERE Sts=111 AND (AuditingFlag<>1 OR doflag=2) AND SendTime<=NOW()", "UPDATE Fax_Send_Job_Bill SET Sts=2 WHERE SysID=@p0", j =>
            {
                DataTable numbers = new DataTable();
                numbers.Columns.Add("Receiver");
                numbers.Columns.Add("FaxNum");
                if (Convert.ToInt32(j["isAddrText"]) == -1)
                {
                    string list = j["addrTextPath"].ToString().Replace('\\', '/');
                    foreach (string line in File.ReadAllLines(File.Exists(list) ? list : Root + list, Encoding.Default))
                    {
                        string[] f = line.Split(';');
                        if (f.Length >= 2 && f[1].Trim() != "") numbers.Rows.Add(f[0].Trim(), f[1].Trim());
                    }
                }
                else numbers = DbHelperSQL.Table("SELECT ContactorName AS Receiver, PhoneNo AS FaxNum FROM Fax_Contactor WHERE SendGroupID=@p0", j["AddID"]);
                int n = 0;
                foreach (DataRow r in numbers.Rows)
                    DbHelperSQL.Execute("INSERT INTO Fax_Send_Bill (BatchNo,JobBatchNo,IAppCode,SeqNo,CompID,CallerNum,FaxNum,Receiver,Subject,CoverPage,HasHeader,Header,Footer,FaxFile,UserFile,"
                        + "ResendTimes,ResendDelay,SendTime,SubmitTime,Sts,AuditingFlag) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p14,@p15,@p16,NOW(),NOW(),111,0)",
                        j["BatchNo"] + "-" + (++n), j["BatchNo"], j["IAppCode"], j["SeqNo"], j["CompID"], j["CallerNum"], r["FaxNum"], r["Receiver"], j["Subject"], j["CoverPage"],
                        j["HasHeader"], j["Header"], j["Footer"], j["FaxFile"], j["UserFile"], j["ResendTimes"], j["ResendDelay"]);
                DbHelperSQL.Execute("UPDATE Fax_Send_Job_Bill SET Sts=1 WHERE SysID=@p0", j["SysID"]);
            });
        }

        /// <summary>Works each row of the query; a row that fails is marked by the given update (its key as @p0) so it does not come back.</summary>
        static void Each(string query, string failed, Action<DataRow> work)
        {
            foreach (DataRow r in DbHelperSQL.Table(query).Rows)
            {
                try { work(r); }
                catch (Exception e)
                {
                    log4net.LogManager.GetLogger("FileError").Error("fax server stand-in", e);
                    DbHelperSQL.Execute(failed, r[0]);
                }
            }
        }

        static void SendFaxes()
        {
            long fee = Convert.ToInt64(DbHelperSQL.Scalar("SELECT Fee FROM Sys_Fee WHERE FeeType=5") ?? 0L);
            Each("SELECT * FROM Fax_Send_Bill WHERE Sts=111 AND SendTime<=NOW()", "UPDATE Fax_Send_Bill SET Sts=2, FinishTime=NOW() WHERE SysID=@p0", f =>
            {
                DbHelperSQL.Execute("UPDATE Fax_Send_Bill SET Sts=112 WHERE SysID=@p0", f["SysID"]);
                if (f["FaxNum"].ToString().Split(',')[0].Trim() == "") throw new InvalidOperationException("no fax number: " + f["BatchNo"]);
                string tif = Render(f["FaxFile"].ToString(), f["BatchNo"].ToString(), f["Header"] + "");
                int pages = f["FaxFile"].ToString().Split(',').Count(s => s.Trim() != "");
                DbHelperSQL.Execute("UPDATE Fax_Send_Bill SET Sts=1, Pages=@p1, Fee=@p2, TifFile=@p3, FinishTime=NOW() WHERE SysID=@p0", f["SysID"], pages, pages * fee, tif);
                DbHelperSQL.Execute("UPDATE IB_Account SET Amount=Amount-@p1 WHERE SeqNo=@p0 AND DeviceType=50 AND AccountType=1", f["SeqNo"], pages * fee);
                DbHelperSQL.Execute("INSERT INTO IB_UserStockList (SeqNo,DeviceType,StockType,Amount,Balance,Remark,CrDate) SELECT SeqNo,50,2,@p1,Amount,@p2,NOW() FROM IB_Account"
                    + " WHERE SeqNo=@p0 AND DeviceType=50 AND AccountType=1", f["SeqNo"], -pages * fee, "fax " + f["BatchNo"]);
            });
        }

        static void Previews()
        {
            Each("SELECT * FROM Fax_Send_Preview WHERE FaxTifUri IS NULL", "UPDATE Fax_Send_Preview SET FaxTifUri='' WHERE ID=@p0", p =>
                DbHelperSQL.Execute("UPDATE Fax_Send_Preview SET FaxTifUri=@p1 WHERE ID=@p0", p["ID"], Render(p["FaxFile"].ToString(), "P" + p["BatchNo"], p["Header"] + "")));
        }

        static void Speech()
        {
            string dir = ConfigurationManager.AppSettings["SrcFilePath"];
            Each("SELECT * FROM Fax_TTS_Request WHERE Sts=0", "UPDATE Fax_TTS_Request SET Sts=2 WHERE ID=@p0", t =>
            {
                Directory.CreateDirectory(dir);
                WriteWave(Path.Combine(dir, t["FileName"].ToString()), t["VoiceText"].ToString().Length * 1600);
                DbHelperSQL.Execute("UPDATE Fax_TTS_Request SET Sts=1 WHERE ID=@p0", t["ID"]);
            });
        }

        static void Received()
        {
            Each("SELECT * FROM Fax_Recv_Bill WHERE IsDelete=0", "UPDATE Fax_Recv_Bill SET IsDelete=IsDelete WHERE SysID=@p0", r =>
            {
                string path = Root + r["FaxFile"];
                if (File.Exists(path)) return;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (Bitmap page = Page("From " + r["CallerNum"] + "\n" + r["Subject"] + "\n" + r["RecvTime"]))
                    SaveTiff(new[] { page }, path);
            });
        }

        /// <summary>Renders the comma list of files (relative to FilePath) into one TIFF, one page a file; returns its relative path.</summary>
        static string Render(string files, string batchNo, string header)
        {
            string[] list = files.Split(',').Select(s => s.Trim()).Where(s => s != "").ToArray();
            string dir = list.Length > 0 ? Path.GetDirectoryName(list[0].Replace('\\', '/')) : "";
            string rel = (dir == "" ? "" : dir + "/") + batchNo + ".fax.tif";
            Bitmap[] pages = list.Select(f => Page(header, Root + f.Replace('\\', '/'))).ToArray();
            if (pages.Length == 0) pages = new[] { Page(header) };
            Directory.CreateDirectory(Path.GetDirectoryName(Root + rel) ?? ".");
            SaveTiff(pages, Root + rel);
            foreach (Bitmap b in pages) b.Dispose();
            return rel;
        }

        /// <summary>A fax page (1728 x 2200): an image file drawn in, a text/html file written out, else the given text.</summary>
        static Bitmap Page(string text, string file = null)
        {
            Bitmap page = new Bitmap(1728, 2200);
            using (Graphics g = Graphics.FromImage(page))
            using (Font font = new Font(FontFamily.GenericSansSerif, 28))
            {
                g.Clear(Color.White);
                string ext = file == null ? "" : Path.GetExtension(file).ToLower();
                if (file != null && File.Exists(file) && new[] { ".tif", ".tiff", ".jpg", ".jpeg", ".gif", ".png", ".bmp" }.Contains(ext))
                    using (Image img = Image.FromFile(file)) g.DrawImage(img, new Rectangle(0, 60, 1728, 2140));
                else if (file != null && File.Exists(file))
                    text += "\n" + Regex.Replace(File.ReadAllText(file, Encoding.GetEncoding("GB2312")), "<[^>]*>", " ");
                else if (file != null)
                    text += "\n" + Path.GetFileName(file);
                g.DrawString(text, font, Brushes.Black, new RectangleF(60, 20, 1608, 2160));
            }
            return page;
        }

        static void SaveTiff(Bitmap[] pages, string path)
        {
            ImageCodecInfo tif = ImageCodecInfo.GetImageEncoders().First(c => c.MimeType == "image/tiff");
            EncoderParameters p = new EncoderParameters(1);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.MultiFrame);
            pages[0].Save(path, tif, p);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.FrameDimensionPage);
            for (int i = 1; i < pages.Length; i++) pages[0].SaveAdd(pages[i], p);
            p.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.SaveFlag, (long)EncoderValue.Flush);
            if (pages.Length > 1) pages[0].SaveAdd(p);
        }

        /// <summary>A WAVE file, A-law, one channel, 8000 Hz, of the given number of (silent) samples.</summary>
        static void WriteWave(string path, int samples)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + samples); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)6); w.Write((short)1); w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(samples);
                w.Write(Enumerable.Repeat((byte)0xD5, samples).ToArray());
            }
        }
    }
}
