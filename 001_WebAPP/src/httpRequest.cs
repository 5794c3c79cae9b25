/*
 * Hooks the end of every ASP.NET request to handle POSTs: the body is read as UTF-8 and passed,
 * with the VendorID and propertyID query values, to mfnHTTPRequest.HTTPRequest.processRequest.
 * That call's result, content type and status become the response, while any other HTTP method
 * gets a 500 reply. Each request also appends timestamped lines to WebApp.log in the application
 * base directory. WriteLogToDisk starts the file again when the day changes or the file is
 * missing, and moves it to a numbered name once it reaches the size limit. Logging failures go to
 * Error.log and are never rethrown.
 */
using System;
using System.Web;
using System.IO;
using System.Threading;
using Microsoft.CSharp;
using System.Text;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Linq;

public class httpRequest: System.Web.IHttpModule {
    private string logPath;
    
    /// <summary>
    /// Set by SetLogging at the start of every EndRequest, so it is empty until the first request
    /// arrives.
    /// </summary>
    private string logFullPath;
    
    /// <summary>
    /// The rollover threshold in bytes (1 MiB), compared against FileInfo.Length in WriteLogToDisk.
    /// </summary>
    private const decimal fileMaxSize = 1048576;
    
    /// <summary>
    /// The day the log file was last checked or created, so WriteLogToDisk can tell when a new day
    /// has begun.
    /// </summary>
    private System.DateTime FileDate;
    
    private const string errorLog = "Error.log";
    
    private const string logName = "WebApp.log";
    
    public void Init(HttpApplication context) {
        // EndRequest runs after the rest of the pipeline has handled the request, and here it
        // writes the whole response body.
        context.EndRequest += new EventHandler(EndRequest);
    }
    
    public void Dispose() {
    }
    
    // error.log
    private void WriteToErrorLog(string errMsg) {
        lock (this) {
            try {
                string errorLogFullPath = AppDomain.CurrentDomain.BaseDirectory +
                    errorLog;
                // The file is created and closed first, and then reopened for appending, so a
                // missing Error.log is handled on the first call.
                if ((!File.Exists(errorLogFullPath))) {
                    File.CreateText(errorLogFullPath).Close();
                }
                System.IO.StreamWriter sw = new StreamWriter(errorLogFullPath, true);
                sw.WriteLine(errMsg);
                sw.Close();
            } catch {
            }
        }
    }
    
    // Rename the log file, if it exceeds a certain size
    private void RenameLogFile() {
        // Inserting the number three characters from the end puts it before the extension, so
        // WebApp.log becomes WebApp.0.log, then WebApp.1.log and so on. The first free slot from 0
        // to 99 is used, and if all 100 are taken the file is left as it is.
        try {
            // Check all possible logfiles
            for (int i = 0; i <= 99; i++) {
                // Insert log number in file name
                string NewLogFile = logFullPath.Insert((logFullPath.Length - 3), (i.ToString() + "."));
                // If file exists, try next number
                if ((!File.Exists(NewLogFile))) {
                    // Else, rename current and exit function
                    File.Move(logFullPath, NewLogFile);
                    break;
                }
            }
        }
        // Write to error log
        catch (IOException ere) {
            // Errors here cannot go to WebApp.log because that file is the one being moved.
            this.WriteToErrorLog(("Log file - RenameLogFile" + ere.ToString()));
        }
        catch (Exception e) {
            this.WriteToErrorLog(("Log file - RenameLogFile" + e.ToString()));
        }
    }
    
    // Initializes the log file paths
    private void SetLogging() {
        logPath = System.AppDomain.CurrentDomain.BaseDirectory;
        logFullPath = (logPath + logName);
    }
    
    // Creates a new logfile
    private void CreateLogFile() {
        lock (this) {
            // FileDate is reset even when the file already exists, so the date check in
            // WriteLogToDisk passes for the rest of the day.
            FileDate = System.DateTime.Today;
            // Create a new log file
            try {
                if ((!File.Exists(logFullPath))) {
                    FileStream fs = new FileStream(logFullPath, FileMode.CreateNew, FileAccess.Write, FileShare.None);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (FileLoadException fle) {
                this.WriteToErrorLog(("Log file - CreateLogFile - Unable to load file " + (logFullPath + (" - " + fle.ToString()))));
            }
            catch (FileNotFoundException fne) {
                this.WriteToErrorLog(("Log file - CreateLogFile - Unable to load file " + (logFullPath + (" - " + fne.ToString()))));
            }
            catch (InternalBufferOverflowException ibe) {
                this.WriteToErrorLog(("Log file - CreateLogFile - Internal buffer overflow error  " + ibe.ToString()));
            }
            catch (Exception e) {
                this.WriteToErrorLog(("Log file - CreateLogFile - Unknown system error " + e.ToString()));
            }
        }
    }
    
    /// <summary>
    /// Each argument is turned into a string and joined to the others, and the result is written as
    /// one line. Callers pass a single string.
    /// </summary>
    private void WriteLogToDisk(params Object[] list) {
        lock (this) {
            System.DateTime NewFileDate = System.DateTime.Today;
            // Check log file date, file size and create new if invalid
            try {
                // A date change or a deleted file both send control through CreateLogFile, which
                // also updates FileDate.
                if (((NewFileDate != FileDate) || (!File.Exists(logFullPath)))) {
                    CreateLogFile();
                }
                // Check file size
                System.IO.FileInfo f = new System.IO.FileInfo(logFullPath);
                // Rename logfile if its filesize is greater than fileMaxSize
                try {
                    // After a rename the file no longer exists at logFullPath, and File.AppendText
                    // below creates a new empty one.
                    if (f.Length >= fileMaxSize) {
                        this.RenameLogFile();
                    }
                    // Skip renaming log and continue
                }
                catch {
                }
                //Continue logging
                // Write to log file
                string logEntry;
                string messageContent = "";
                // Each item gets a leading space, so "WebApp was called" is written as "<date>
                // <time>:  WebApp was called", with two spaces after the colon.
                foreach (object message in list) {
                    messageContent += " ";
                    messageContent += message;
                }
                System.DateTime dt = System.DateTime.Now;
                // The date and time formats follow the current culture.
                string timestamp = dt.Date.ToShortDateString() + " " + dt.ToLongTimeString();
                logEntry = timestamp + ": "+  messageContent;
                System.IO.StreamWriter sw = File.AppendText(logFullPath);
                Monitor.Enter(sw);
                sw.WriteLine(logEntry);
                sw.Close();
                Monitor.Exit(sw);
            }
            // Write to error log
            catch (IOException ioe) {
                this.WriteToErrorLog(("Log file - WriteLogToDisk - Write to file error " + ioe.ToString()));
            }
            catch (Exception e) {
                this.WriteToErrorLog(("Log file - WriteLogToDisk - Application error " + e.ToString()));
            }
        }
    }
    
    // web request receiver
    private void EndRequest(Object sender, EventArgs e) {
        // These defaults are also passed into processRequest and are kept whenever it leaves the
        // matching out value null.
        int statusCode = 200;
        string statusMessage = "OK";
        string contentType = "text/xml";
        // The paths are recomputed on every request before the first log write, which needs
        // logFullPath to be set.
        this.SetLogging();
        this.WriteLogToDisk("WebApp was called");
        HttpApplication application = ((HttpApplication)(sender));
        if ((application.Request.HttpMethod == "POST")) {
            HttpRequest Request = application.Request;
            int contentLength = Request.ContentLength;
            string _contentType = Request.ContentType;
            string encoding = Request.ContentEncoding.EncodingName;
            System.Collections.Specialized.NameValueCollection headers = Request.Headers;
            string requestXML = "";
            string responseXML = "";
            string vendorID = "";
            string propertyID = "";
            string[] charsetTest = headers.AllKeys;
            application.Response.ContentType = contentType;
            
            // Mono's HttpRequest has no ReadEntityBodyMode (asking for it fails this whole method) and nothing
            // reads the body buffered before this module, so the entity body is read from the InputStream.
            System.IO.Stream stream = Request.InputStream;
            
            
            // Read the InputStream as a byte[] and construct a Unicode string
            // with UTF8 encoding
            byte[] data = new byte[stream.Length];
            int bytesRead = stream.Read(data, 0, data.Length);
            // The body is decoded as UTF-8 whatever charset the request declares.
            requestXML = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
            // Missing query keys give null, which shows up as empty text in the log line below.
            vendorID = Request.QueryString["VendorID"];
            propertyID = Request.QueryString["propertyID"];
            this.WriteLogToDisk(("A request came in for " + (vendorID + ("/" + propertyID))));
            this.WriteLogToDisk(("Request: " + requestXML));
            
            try {
                mfnHTTPRequest.HTTPRequest webapp = new mfnHTTPRequest.HTTPRequest();
                object requestArg = Convert.ChangeType(requestXML, typeof(object));
                object vendorArg = Convert.ChangeType(vendorID, typeof(object));
                object propertyArg = Convert.ChangeType(propertyID, typeof(object));
                object contentTypeArg = Convert.ChangeType(contentType, typeof(object));
                object statusMessageArg = Convert.ChangeType(statusMessage, typeof(object));
                object statusCodeArg = Convert.ChangeType(statusCode, typeof(object));
                // contentTypeArg is passed by reference with "text/xml" as its starting value, so
                // processRequest may keep it or replace it. The status message and code come back
                // as out objects.
                dynamic response = webapp.processRequest(requestArg, vendorArg, propertyArg, ref contentTypeArg, out statusMessageArg, out statusCodeArg);
                
                if ((response != null)) {
                    
                    responseXML = (response.ToString());
                }
                
                if ((contentTypeArg != null)) {
                    
                    contentType = contentTypeArg.ToString();
                }
                
                if ((statusMessageArg != null)) {
                    
                    statusMessage = statusMessageArg.ToString();
                }
                
                if ((statusCodeArg != null)) {
                    
                    // A status value that is not an integer throws here, and the catch below then
                    // turns the reply into a 500.
                    statusCode = int.Parse(statusCodeArg.ToString());
                }
            }catch (Exception exc) {
                // The exception message is sent to the client as the response body.
                statusMessage = exc.Message;
                statusCode = 500;
                this.WriteLogToDisk(("Exception catched: " + statusMessage));
            }
            
            
            
            // Only status 200 sends the processed XML. Any other code, including other 2xx values,
            // sends statusMessage as the body.
            if ((statusCode == 200)) {
                application.Response.Write(responseXML);
                // Content-Length is the byte count in the response's own encoding, so multi-byte
                // characters are counted correctly.
                contentLength = application.Response.ContentEncoding.GetByteCount(responseXML);
            }else {
                application.Response.Write(statusMessage);
                contentLength = application.Response.ContentEncoding.GetByteCount(statusMessage);
                this.WriteLogToDisk(("Status Code: " + (statusCode.ToString() + (", " + statusMessage))));
            }
            
            application.Response.AddHeader("Content-Length", contentLength.ToString());
            application.Response.ContentType = contentType;
            application.Response.StatusCode = statusCode;
            application.Response.Flush();
        }else {
            // Non-POST requests are not passed to processRequest. The reply is a fixed 500 with a
            // text message.
            statusMessage = (("HTTP Method " + application.Request.HttpMethod) + " is not supported");
            this.WriteLogToDisk(statusMessage);
            application.Response.Write(statusMessage);
            // Here the length is the character count of the message, which matches the byte count
            // only for single-byte text.
            application.Response.AddHeader("Content-Length", statusMessage.Length.ToString());
            application.Response.ContentType = contentType;
            application.Response.StatusCode = 500;
            application.Response.ContentType = contentType;
            application.Response.Flush();
        }
    }
}
