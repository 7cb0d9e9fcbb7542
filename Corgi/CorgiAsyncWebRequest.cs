/*
 * Downloads a response body on background callbacks while the calling thread waits. Request starts
 * BeginGetResponse, ResponseCallback picks a buffer from the Content-Length header and starts the
 * first read, and ReadCallBack copies each chunk and chains the next read until the stream ends.
 * One DownloadInfo carries all per-download state between these callbacks, and the allDone event
 * hands control back to Request. A body sent with a length header is read as plain UTF-8; one sent
 * without it is gunzipped first.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections;
using ICSharpCode.SharpZipLib.GZip;

/// <summary>
/// Turns the callback-based WebRequest download into a blocking call. Request returns only after
/// ReadCallBack has seen the end of the stream, or throws what the response or a read failed with.
/// </summary>
public class CorgiAsyncWebRequest
{
    public delegate void DownloadProgressHandler(int bytesRead, int totalBytes);

    /// <summary>
    /// Per-download state passed as the async state object between the callbacks; dataLength stays
    /// -1 and useFastBuffers is switched to false when the response has no Content-Length.
    /// </summary>
    public class DownloadInfo
    {
        private const int BufferSize = 4096;

        public byte[] BufferRead;
        public bool useFastBuffers;
        public byte[] dataBufferFast;
        public ArrayList dataBufferSlow;

        public int dataLength;
        public int bytesProcessed;

        public WebRequest Request;
        public Stream ResponseStream;
        public Exception Error;

        public DownloadProgressHandler ProgressCallback;

        public DownloadInfo()
        {
            BufferRead = new byte[BufferSize];
            Request = null;
            dataLength = -1;
            bytesProcessed = 0;
            useFastBuffers = true;
        }
    }

    private const int BUFFER_SIZE = 4096;
    /// <summary>
    /// Request resets and waits on this event and the callbacks set it; the one event is shared by
    /// every download on this instance.
    /// </summary>
    private ManualResetEvent allDone = new ManualResetEvent(false);

    public CorgiAsyncWebRequest()
    {
    }

    public string Request(HttpWebRequest request, DownloadProgressHandler progressHandler)
    {
        allDone.Reset();
        DownloadInfo d = new DownloadInfo();
        d.Request = request;

        d.ProgressCallback += progressHandler;

        // Start the asynchronous request
        IAsyncResult result = request.BeginGetResponse(new AsyncCallback(ResponseCallback), d);

        // Released by ReadCallBack once EndRead returns 0, or by a callback whose End call failed.
        allDone.WaitOne();

        if (d.Error != null)
            throw d.Error;

        // The exact-size buffer holds the body as received, so it is read as UTF-8 with no gzip
        // step.
        if (d.useFastBuffers)
        {
            // Convert the byte array to a text string
            string text = Encoding.UTF8.GetString(d.dataBufferFast);

            d.dataBufferFast = null;
            d = null;

            return text;
        }
        else
        {
            // Written to the client singleton so its progress text ends on this message.
            Singleton<CorgiClient>.Instance.progressDesc = "Done.";

            // The list holds each byte boxed; copying back into an array lets a MemoryStream feed
            // the gzip reader.
            byte[] result2 = new byte[d.dataBufferSlow.Count];

            for (int i = 0; i < d.dataBufferSlow.Count; ++i)
            {
                result2[i] = (byte)d.dataBufferSlow[i];
            }

            MemoryStream memoryStream = new MemoryStream(result2, 0, d.dataBufferSlow.Count);
            GZipInputStream gzipStream = new GZipInputStream(memoryStream);

            StringBuilder sb = new StringBuilder();

            Decoder decoder = Encoding.UTF8.GetDecoder();
            // -1 only lets the loop start; a read of 0 ends it.
            int size = -1;
            while (size != 0)
            {
                byte[] buffer = new byte[BUFFER_SIZE];
                size = gzipStream.Read(buffer, 0, BUFFER_SIZE);
                if (size == 0)
                    break;

                // The decoder keeps a character split across two reads until its last bytes come.
                char[] chars = new char[decoder.GetCharCount(buffer, 0, size)];
                decoder.GetChars(buffer, 0, size, chars, 0);
                sb.Append(chars);
            }

            memoryStream.Close();

            return sb.ToString();
        }
    }

    private void ResponseCallback(IAsyncResult ar)
    {
        DownloadInfo d = (DownloadInfo)ar.AsyncState;

        WebRequest request = d.Request;

        WebResponse response;
        try { response = request.EndGetResponse(ar); }
        catch (Exception e) { d.Error = e; allDone.Set(); return; }
        string sContentLength = response.Headers["Content-Length"];

        if (sContentLength != null)
        {
            d.dataLength = Convert.ToInt32(sContentLength);
            d.dataBufferFast = new byte[d.dataLength];
        }
        else
        {
            d.useFastBuffers = false;
            // Without a length the body is collected byte by byte into a growable list.
            d.dataBufferSlow = new ArrayList(BUFFER_SIZE);
        }

        // Get the stream containing content returned by the server
        Stream responseStream = response.GetResponseStream();

        // Save the stream so other method can use it
        d.ResponseStream = responseStream;

        // Start asynchronous read
        IAsyncResult result = responseStream.BeginRead(d.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), d);
    }

    private void ReadCallBack(IAsyncResult asyncResult)
    {
        DownloadInfo d = (DownloadInfo)asyncResult.AsyncState;

        Stream responseStream = d.ResponseStream;
        int bytesRead;
        try { bytesRead = responseStream.EndRead(asyncResult); }
        catch (Exception e) { d.Error = e; allDone.Set(); return; }

        if (bytesRead > 0)
        {
            if (d.useFastBuffers)
            {
                // Copies this chunk at the running offset; a 10000-byte body read as 4096, 4096
                // and 1808 bytes lands at offsets 0, 4096 and 8192.
                Array.Copy(d.BufferRead, 0, d.dataBufferFast, d.bytesProcessed, bytesRead);
            }
            else
            {
                for (int i = 0; i < bytesRead; ++i)
                {
                    d.dataBufferSlow.Add(d.BufferRead[i]);
                }
            }

            d.bytesProcessed += bytesRead;

            if (d.ProgressCallback != null)
                d.ProgressCallback(d.bytesProcessed, d.dataLength);

            // Each callback issues the next read, so reads run one after another into the same
            // BufferRead.
            IAsyncResult result = responseStream.BeginRead(d.BufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), d);
        }
        else
        {
            // A zero-byte read marks the end of the body: the stream is closed and the waiting
            // Request is released.
            responseStream.Close();
            allDone.Set();
        }
    }
}
