// Stand-in for the CMN gateway's JSON status service (a device, not rebuilt here): an HttpListener
// on a loopback port that answers the status path with the state it has been set to.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandInServices
{
    public class GatewayStatusStandIn
    {
        private readonly HttpListener m_Listener = new HttpListener();

        /// <summary>
        /// running, stopped or starting; down makes the service answer with an HTTP error.
        /// </summary>
        public string State { get; set; }

        public GatewayStatusStandIn(int port)
        {
            State = "running";
            m_Listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_Listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context = m_Listener.GetContext();
                string state = State;
                byte[] body = new byte[0];
                if (context.Request.Url.AbsolutePath != "/emerson/v1/status")
                    context.Response.StatusCode = 404;
                else if (state == "down")
                    context.Response.StatusCode = 503;
                else
                {
                    context.Response.ContentType = "application/json";
                    body = Encoding.UTF8.GetBytes("{\"bts\":{\"status\":\"" + state + "\"}}");
                }
                try
                {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (IOException)
                {
                    // The caller went away before the answer, e.g. an example that ended in mid-poll
                }
            }
        }
    }
}
