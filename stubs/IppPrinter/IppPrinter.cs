// Stand-in for a network printer's IPP service (IPP/1.1 over HTTP, RFC 8010/8011): the printer is a
// device that can't be had here. It answers Get-Printer-Attributes and Get-Jobs from a data file,
// and cancels its jobs (Cancel-Job).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Stubs.IppPrinter
{
    /// <summary>
    /// A plain IPP printer listening on a loopback address, its data read from the data file when
    /// it starts. Get-Printer-Attributes is answered with the data's printer-attributes, Get-Jobs
    /// with its job-attributes groups (filtered by which-jobs); Cancel-Job makes a job that has not
    /// ended canceled by the user (client-error-not-found for no such job, client-error-not-possible
    /// for an ended one); any other operation, or one the data holds nothing for, gets
    /// server-error-operation-not-supported. Settings (environment): IPP_PRINTER_HOST (default
    /// 127.0.0.1), IPP_PRINTER_PORT (default 631, the port IPP clients use), IPP_PRINTER_DATA (the
    /// data file, when none is given).
    /// </summary>
    public sealed class IppPrinter : IDisposable
    {
        private const short CANCEL_JOB = 0x0008;
        private const short GET_JOBS = 0x000A;
        private const short GET_PRINTER_ATTRIBUTES = 0x000B;
        private const short SUCCESSFUL_OK = 0x0000;
        private const short CLIENT_ERROR_BAD_REQUEST = 0x0400;
        private const short CLIENT_ERROR_NOT_POSSIBLE = 0x0404;
        private const short CLIENT_ERROR_NOT_FOUND = 0x0406;
        private const short SERVER_ERROR_OPERATION_NOT_SUPPORTED = 0x0501;
        private const int JOB_STATE_CANCELED = 7;   // canceled, aborted and completed jobs are the completed ones

        private readonly HttpListener listener = new HttpListener();
        private readonly XElement data;

        public IppPrinter(string dataFile = null, string host = null, int port = 0)
        {
            int settingPort;
            data = XDocument.Load(dataFile ?? Environment.GetEnvironmentVariable("IPP_PRINTER_DATA")).Root;
            Host = host ?? Environment.GetEnvironmentVariable("IPP_PRINTER_HOST") ?? "127.0.0.1";
            Port = port != 0 ? port
                 : int.TryParse(Environment.GetEnvironmentVariable("IPP_PRINTER_PORT"), out settingPort) ? settingPort : 631;
            listener.Prefixes.Add("http://" + Host + ":" + Port + "/");
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public string Host { get; }

        public int Port { get; }

        public void Dispose()
        {
            listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return;     // the listener was closed
            }

            byte[] response;
            using (MemoryStream body = new MemoryStream())
            {
                context.Request.InputStream.CopyTo(body);
                lock (data)
                {
                    response = Answer(body.ToArray());
                }
            }
            context.Response.ContentType = "application/ipp";
            context.Response.ContentLength64 = response.Length;
            context.Response.OutputStream.Write(response, 0, response.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Decodes one request message and builds the response message.
        /// </summary>
        private byte[] Answer(byte[] request)
        {
            IppMessage.Request req;
            try
            {
                req = IppMessage.ReadRequest(request);
            }
            catch (Exception)
            {
                return IppMessage.Response(CLIENT_ERROR_BAD_REQUEST, 0, null);
            }

            List<KeyValuePair<byte, XElement>> groups = new List<KeyValuePair<byte, XElement>>();
            if (req.OperationId == GET_PRINTER_ATTRIBUTES && data.Element("printer-attributes") != null)
            {
                groups.Add(new KeyValuePair<byte, XElement>(IppMessage.PRINTER_ATTRIBUTES_TAG, data.Element("printer-attributes")));
            }
            else if (req.OperationId == GET_JOBS && data.Elements("job-attributes").Any())
            {
                string whichJobs;
                req.OperationAttributes.TryGetValue("which-jobs", out whichJobs);
                foreach (XElement job in data.Elements("job-attributes"))
                {
                    bool completed = JobState(job) >= JOB_STATE_CANCELED;
                    if (whichJobs == "all" || completed == (whichJobs == "completed"))
                    {
                        groups.Add(new KeyValuePair<byte, XElement>(IppMessage.JOB_ATTRIBUTES_TAG, job));
                    }
                }
            }
            else if (req.OperationId == CANCEL_JOB)
            {
                string jobId;
                req.OperationAttributes.TryGetValue("job-id", out jobId);
                XElement job = data.Elements("job-attributes").FirstOrDefault(j => ((string)Attribute(j, "job-id"))?.Trim() == jobId);
                if (job == null || JobState(job) >= JOB_STATE_CANCELED)
                {
                    return IppMessage.Response(job == null ? CLIENT_ERROR_NOT_FOUND : CLIENT_ERROR_NOT_POSSIBLE, req.RequestId, null);
                }
                SetAttribute(job, "job-state", "enum", JOB_STATE_CANCELED.ToString());
                SetAttribute(job, "job-state-reasons", "keyword", "job-canceled-by-user");
            }
            else
            {
                return IppMessage.Response(SERVER_ERROR_OPERATION_NOT_SUPPORTED, req.RequestId, null);
            }
            return IppMessage.Response(SUCCESSFUL_OK, req.RequestId, groups);
        }

        private static XElement Attribute(XElement job, string name)
        {
            return job.Elements("attribute").FirstOrDefault(a => (string)a.Attribute("name") == name);
        }

        private static void SetAttribute(XElement job, string name, string syntax, string value)
        {
            Attribute(job, name)?.Remove();
            job.Add(new XElement("attribute", new XAttribute("name", name), new XAttribute("syntax", syntax), value));
        }

        private static int JobState(XElement job)
        {
            XElement state = Attribute(job, "job-state");
            return state == null ? 0 : int.Parse(state.Value);
        }
    }
}
