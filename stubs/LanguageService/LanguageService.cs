// Stand-in for the language service that translates Bokmål into Nynorsk, written from the
// add-in's calls. It listens on 127.0.0.1 at the port it is given:
//   GET  /translateText?stilmal=..&q=..[&key=..]    and
//   POST /translateText?stilmal=..&q=..  with x-user / x-api-key headers
//     answer {"responseData":{"translatedText":..,"responseDetails":..,"responseStatus":200}};
//   POST /translateWord?stilmal=..  with the multipart field "file" (.docx, .xlsx or .pptx)
//     answers the same file with its text translated.
// The keys it accepts come from its command line: a request that brings a key (key=, or
// x-api-key) must bring one of them, else it is answered 403 with
// {"status","code","message","explanation"}; one that brings none is served. The client ends every q
// with the marker line "\n*", which is dropped. Translation itself is not rebuilt: words go
// through the small word list ordliste.txt, and all else (spacing, punctuation, line breaks,
// '\v') passes through.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;

namespace LanguageService
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string[] keys;
        private readonly List<string[]> words;

        public Server(int port, params string[] keys)
        {
            this.keys = keys;
            words = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "ordliste.txt"))
                .Where(l => l.Length > 0 && !l.StartsWith("#")).Select(l => l.Split('\t')).ToList();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        }

        public static void Main(string[] args)
        {
            var server = new Server(int.Parse(args[0]), args.Skip(1).ToArray());
            server.Start();
            Console.WriteLine($"Language service on http://127.0.0.1:{args[0]}/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        var context = listener.GetContext();
                        ThreadPool.QueueUserWorkItem(_ => Serve(context));
                    }
                    catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                    {
                        // Stop closed the listener.
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => listener.Close();

        private void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var key = request.QueryString["key"] ?? request.Headers["x-api-key"];
                if (key != null && !keys.Contains(key))
                {
                    Answer(response, 403, Json(new { status = "Forbidden", code = 403, message = "Invalid key",
                        explanation = "The key is not one this service accepts." }));
                    return;
                }
                var stilmal = request.QueryString["stilmal"];
                if (request.Url.AbsolutePath == "/translateText")
                {
                    var q = request.QueryString["q"] ?? "";
                    if (q.EndsWith("\n*"))
                        q = q.Substring(0, q.Length - 2);
                    Answer(response, 200, Json(new { responseData = new { translatedText = Translate(q, stilmal), responseDetails = (string)null, responseStatus = 200 } }));
                }
                else if (request.Url.AbsolutePath == "/translateWord" && request.HttpMethod == "POST")
                {
                    var file = FilePart(request);
                    if (file == null)
                        Answer(response, 400, Json(new { status = "Bad Request", code = 400, message = "No file", explanation = "The multipart field 'file' is missing." }));
                    else
                        Answer(response, 200, TranslateFile(file, stilmal), "application/octet-stream");
                }
                else
                    Answer(response, 404, Json(new { status = "Not Found", code = 404, message = "Not found", explanation = request.Url.AbsolutePath }));
            }
            catch (ObjectDisposedException)
            {
                // The listener has answered the request itself (411 for a POST without a length).
            }
            catch (Exception e)
            {
                Answer(response, 500, Json(new { status = "Internal Server Error", code = 500, message = e.Message, explanation = e.GetType().Name }));
            }
        }

        /// <summary>Each word found in the list gets its Nynorsk form, in the case it was written in.</summary>
        public string Translate(string text, string stilmal)
        {
            return Regex.Replace(text, @"\p{L}+", match =>
            {
                var word = match.Value;
                var lower = word.ToLowerInvariant();
                var line = words.FirstOrDefault(w => w[0] == lower && w.Length > 2 && w[2] == stilmal)
                    ?? words.FirstOrDefault(w => w[0] == lower && w.Length == 2);
                if (line == null)
                    return word;
                if (word == word.ToUpperInvariant() && word.Length > 1)
                    return line[1].ToUpperInvariant();
                return char.IsUpper(word[0]) ? char.ToUpperInvariant(line[1][0]) + line[1].Substring(1) : line[1];
            });
        }

        /// <summary>The text of every text element (t) of the document's, sheet's or slides' XML parts.</summary>
        private byte[] TranslateFile(byte[] file, string stilmal)
        {
            var stream = new MemoryStream();
            stream.Write(file, 0, file.Length);
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Update, true))
            {
                foreach (var entry in zip.Entries.Where(e => Regex.IsMatch(e.FullName, @"^(word/(document|header\d*|footer\d*)|xl/sharedStrings|ppt/slides/slide\d+)\.xml$")).ToList())
                {
                    XDocument xml;
                    using (var input = entry.Open())
                        xml = XDocument.Load(input, LoadOptions.PreserveWhitespace);
                    foreach (var t in xml.Descendants().Where(e => e.Name.LocalName == "t"))
                        t.Value = Translate(t.Value, stilmal);
                    using (var output = entry.Open())
                    {
                        output.SetLength(0);
                        xml.Save(output, SaveOptions.DisableFormatting);
                    }
                }
            }
            return stream.ToArray();
        }

        /// <summary>The body of the multipart/form-data part named "file", or null.</summary>
        private static byte[] FilePart(HttpListenerRequest request)
        {
            var boundary = Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)").Groups[1].Value;
            if (boundary == "")
                return null;
            byte[] body;
            using (var copy = new MemoryStream())
            {
                request.InputStream.CopyTo(copy);
                body = copy.ToArray();
            }
            var latin1 = Encoding.GetEncoding("iso-8859-1");
            var text = latin1.GetString(body);
            foreach (var part in text.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                int headerEnd = part.IndexOf("\r\n\r\n");
                if (headerEnd < 0 || !Regex.IsMatch(part.Substring(0, headerEnd), @"name=""?file""?(;|\r|$)", RegexOptions.Multiline))
                    continue;
                var content = part.Substring(headerEnd + 4);
                return latin1.GetBytes(content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content);
            }
            return null;
        }

        private static string Json(object value) => JsonConvert.SerializeObject(value);

        private static void Answer(HttpListenerResponse response, int status, string json) =>
            Answer(response, status, Encoding.UTF8.GetBytes(json), "application/json; charset=utf-8");

        private static void Answer(HttpListenerResponse response, int status, byte[] body, string contentType)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }
    }
}
