// The template of a message monitoring service. SetupMonitoringService reads it beside the program,
// writes the service's name, period, folder, connection string, copy folder and log file into the
// lines that hold string.Empty (and the 2000 ms period), adds Main after the first closing brace
// and compiles it; the program itself does not compile it.
using System;
using System.Data.Odbc;
using System.IO;
using System.ServiceProcess;
using System.Threading;

public class ServiceClass : ServiceBase
{
    private Timer monitorTimer;

    public ServiceClass()
    {
        this.ServiceName = string.Empty;
    }

    protected override void OnStart(string[] args)
    {
        TimerCallback timerdelegates = new TimerCallback(CheckFolder);
        monitorTimer = new Timer(timerdelegates, null, 1000, 2000);
    }

    protected override void OnStop()
    {
        monitorTimer.Dispose();
    }

    /// <summary>
    /// Records each file that has come into the folder as a new message from this service, with
    /// the file as its attachment; a copy is kept in the program's LOG folder and the file leaves
    /// the folder.
    /// </summary>
    public void CheckFolder(object state)
    {
        string directoryPath = string.Empty;
        string serviceText = string.Empty;
        FileStream fs = new FileStream(string.Empty, FileMode.OpenOrCreate, FileAccess.Write);
        using (StreamWriter log = new StreamWriter(fs))
        {
            log.BaseStream.Seek(0, SeekOrigin.End);
            try
            {
                OdbcConnection con = new OdbcConnection();
                con.ConnectionString = string.Empty;
                con.Open();
                using (con)
                {
                    foreach (string file in Directory.GetFiles(directoryPath))
                    {
                        FileInfo flinfo = new FileInfo(file);
                        string Attachname = flinfo.Name;
                        OdbcCommand message = new OdbcCommand("INSERT INTO message_schema (MessageDate,Status,FromAddress,Subject,ReadFlag,TradingPartnerID,MailProtocolID) VALUES (?,10,?,?,0,NULL,3)", con);
                        message.Parameters.AddWithValue("MessageDate", DateTime.Now);
                        message.Parameters.AddWithValue("FromAddress", serviceText);
                        message.Parameters.AddWithValue("Subject", Attachname);
                        message.ExecuteNonQuery();
                        OdbcCommand attachment = new OdbcCommand("INSERT INTO mail_attachment (MessageID,AttachName,AttachFile,Status) VALUES (LAST_INSERT_ID(),?,?,10)", con);
                        attachment.Parameters.AddWithValue("AttachName", Attachname);
                        attachment.Parameters.AddWithValue("AttachFile", File.ReadAllBytes(file));
                        attachment.ExecuteNonQuery();
                        if (flinfo.Extension.ToLower() == ".csv")
                        {
                            FileInfo csvfl = flinfo;
                            csvfl.CopyTo(string.Empty, true);
                        }
                        else
                        {
                            flinfo.CopyTo(string.Empty, true);
                        }
                        flinfo.Delete();
                        log.WriteLine(DateTime.Now + " " + serviceText + ": " + Attachname + " recorded");
                    }
                }
            }
            catch (Exception ex)
            {
                log.WriteLine(DateTime.Now + " " + serviceText + ": " + ex.Message);
            }
        }
    }
}
