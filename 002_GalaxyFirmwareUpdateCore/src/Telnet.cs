/*
 * Runs one shell command on a device over a raw telnet TCP connection on port 23 and returns its
 * text reply as a task. DoCommand connects, drains the greeting with GetTelnetAnswer, sends the
 * command with SendCommand, then reads the reply until a "shell> " prompt or a quiet gap.
 * GetProperties builds on DoCommand by issuing "set" and parsing the key=value lines into a
 * dictionary. It reissues the command while the reply is too short or has no MAC_Address entry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Galaxy.FirmwareUpdateCore
{
    public class Telnet
    {
        private static void SendCommand(NetworkStream stream, string command)
        {
            // Text is ASCII-encoded, so non-ASCII characters become '?'; the appended newline ends
            // the command line.
            var msg = System.Text.Encoding.ASCII.GetBytes(command + "\n");
            stream.Write(msg, 0, msg.Length);
        }

        /// <summary>
        /// Polls the stream in a busy loop and returns all text read. The silence timeout only
        /// starts counting once at least one byte has arrived. Any exception ends the read and
        /// returns what was collected so far.
        /// </summary>
        private static Task<string> GetTelnetAnswer(NetworkStream stream, int FinshedWhenMsWaited, bool allowEndWithShellGt = false)
        {
            return Task.Factory.StartNew<string>(new Func<string>(() =>
   {
       var answer = string.Empty;
       try
       {
           byte[] data = new byte[1000];

           var lastTime = DateTime.Now;

           while (true)
           {
               var readBytes = 0;

               if (stream.DataAvailable)
                   readBytes = stream.Read(data, 0, data.Length);

               if (readBytes > 0)
               {
                   lastTime = DateTime.Now;

                   var recv = System.Text.Encoding.ASCII.GetString(data, 0, readBytes);
                   answer += recv;


                   if (allowEndWithShellGt)
                       if (answer.EndsWith("shell> "))
                       {
                           // Drops the 7-character prompt so the caller gets only the command
                           // output.
                           answer = answer.Substring(0, answer.Length - 7);
                           return answer;
                       }
               }
               else
               {
                   if (answer.Length > 0)
                       if (DateTime.Now.Subtract(lastTime).TotalMilliseconds >= FinshedWhenMsWaited)
                           break;
               }
           }
           return answer;
       }
       catch { }
       return answer;
   }));
        }



        /// <summary>
        /// Retries happen inside the continuation: a reply of 5 characters or fewer, or one without
        /// a MAC_Address key, reissues "set". The sixth such failure faults the returned task.
        /// </summary>
        public static Task<IDictionary<string, string>> GetProperties(IPAddress ip)
        {
            IDictionary<string, string> result = null;

            var CallingSet = Telnet.DoCommand(ip, "set");
            var resultTask = new TaskCompletionSource<IDictionary<string, string>>();

            int tries = 0;
            Action<Task<string>> functionParse = null;
            functionParse = (Task<string> task) =>
            {
                try
                {
                    if (CallingSet.Result.Length <= 5)
                    {
                        tries++;
                        if (tries > 5)
                            throw new Exception("To often failed");

                        CallingSet = Telnet.DoCommand(ip, "set");
                        CallingSet.ContinueWith(functionParse);
                        return;
                    }

                    var lines = CallingSet.Result.Split('\n');
                    result = new Dictionary<string, string>();
                    var flag = false;
                    foreach (var line in lines)
                    {
                        // Only the text between the first and second '=' becomes the value, so
                        // "a=b=c" yields key a with value b; a repeated key keeps its last value.
                        var parts = line.Split('=');
                        if (parts.Length >= 2)
                        {
                            var key = parts[0].Trim();
                            if (key == "MAC_Address")
                                flag = true;

                            result[key] = parts[1].Trim();
                        }
                    }

                    if (!flag)
                    {
                        tries++;
                        if (tries > 5)
                            throw new Exception("To often failed");

                        CallingSet = Telnet.DoCommand(ip, "set");
                        CallingSet.ContinueWith(functionParse);
                        return;
                    }

                    resultTask.SetResult(result);
                }
                catch (Exception e)
                {
                    resultTask.SetException(e);
                }
            };


            CallingSet.ContinueWith(functionParse);

            return resultTask.Task;
        }
        /// <summary>
        /// Does not fault on network errors: a failed connect or read starts resultTask with
        /// whatever text was captured, often an empty string.
        /// </summary>
        public static Task<string> DoCommand(IPAddress ip, string command)
        {
            TcpClient tcp = null;
            NetworkStream stream = null;
            var resultText = string.Empty;
            // Created unstarted, so anyone waiting on it waits until the connect callback starts
            // it after resultText is final.
            var resultTask = new Task<string>(() =>
           {
               return resultText;
           });

            Action<IAsyncResult> waitForConnection = (ar) =>
            {

                if (!ar.IsCompleted)
                {
                    resultTask.Start();
                    return;
                }

                try
                {
                    stream = tcp.GetStream();

                    // Reads and discards the login banner, ending after 500 ms without new data.
                    var telnetReadTask = GetTelnetAnswer(stream, 500, false);
                    telnetReadTask.Wait();

                    SendCommand(stream, command);

                    // Reads the reply until the shell prompt or 2000 ms of quiet.
                    var locTask = GetTelnetAnswer(stream, 2000, true);
                    locTask.Wait();
                    resultText = locTask.Result;
                }
                catch
                {
                }
                finally
                {
                    if (tcp.Connected)
                        tcp.Close();
                }
                resultTask.Start();
            };


            Task.Factory.StartNew(() =>
                {
                    tcp = new TcpClient();
                    tcp.SendTimeout = 500;
                    tcp.ReceiveTimeout = 500;
                    var connectionMaker = tcp.BeginConnect(ip, 23, null, null);
                    // Runs waitForConnection once the asynchronous connect completes.
                    Task.Factory.FromAsync(connectionMaker, waitForConnection);
                    
                });
           
                return resultTask;


        }
    }
}
