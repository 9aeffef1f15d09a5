// STAND-IN: the NIMS web API (test.nims.or.kr / www.nims.or.kr) cannot be reached from here.
// This small HTTP server on 127.0.0.1 answers the providers' /api/*.do requests from its own data
// file (nims-data.json) and keeps the report files posted to /api/upload_s.do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class NimsStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly JObject _data;
        private readonly string _uploadFolder;

        /// <param name="prefix">e.g. http://127.0.0.1:18089/</param>
        /// <param name="dataFile">records per endpoint: filters (request parameter to column) and rows</param>
        /// <param name="uploadFolder">where posted report files are kept</param>
        public NimsStandIn(string prefix, string dataFile, string uploadFolder)
        {
            _data = JObject.Parse(File.ReadAllText(dataFile));
            _uploadFolder = uploadFolder;
            Directory.CreateDirectory(uploadFolder);
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            _listener.BeginGetContext(OnRequest, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try { context = _listener.EndGetContext(result); }
            catch (Exception) { return; }
            _listener.BeginGetContext(OnRequest, null);

            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            string name = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);

            JObject answer = name == "upload_s" ? Upload(context.Request.ContentType, body) : Lookup(name, body);
            byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "" : answer.ToString(Newtonsoft.Json.Formatting.None));
            context.Response.StatusCode = answer == null ? 404 : 200;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>Filters the endpoint's rows by the request's parameters and returns page pg.</summary>
        private JObject Lookup(string endpoint, string body)
        {
            JObject source = (JObject)_data["endpoints"][endpoint];
            if (source == null) return null;

            Dictionary<string, string> form = body.Split('&').Where(p => p.Length > 0)
                .Select(p => p.Split(new[] { '=' }, 2))
                .ToDictionary(p => p[0], p => p.Length > 1 ? Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "");
            string key;
            if (!form.TryGetValue("k", out key) || key.Length == 0) return Answer("-1", "인증키가 없습니다.", new JArray(), 0);

            IEnumerable<JObject> rows = source["rows"].Cast<JObject>();
            foreach (JProperty filter in ((JObject)source["filters"]).Properties())
            {
                string value;
                if (!form.TryGetValue(filter.Name, out value) || value.Length == 0) continue;
                string column = ((string)filter.Value).TrimStart('<', '>', '=');
                if (((string)filter.Value).StartsWith(">=")) rows = rows.Where(r => string.CompareOrdinal((string)r[column], value) >= 0);
                else if (((string)filter.Value).StartsWith("<=")) rows = rows.Where(r => string.CompareOrdinal((string)r[column], value) <= 0);
                else rows = rows.Where(r => ((string)r[column]).Contains(value));
            }
            List<JObject> found = rows.ToList();
            int size = (int)_data["pageSize"];
            string pg;
            int page = form.TryGetValue("pg", out pg) && int.TryParse(pg, out page) && page > 0 ? page : 1;
            return Answer("0", "정상", new JArray(found.Skip((page - 1) * size).Take(size)), found.Count);
        }

        private static JObject Answer(string code, string message, JArray list, int total)
        {
            return new JObject(new JProperty("response", new JObject(
                new JProperty("header", new JObject(new JProperty("RESULT_CODE", code), new JProperty("RESULT_MSG", message))),
                new JProperty("body", new JObject(new JProperty("list", list), new JProperty("TOTAL_COUNT", total))))));
        }

        /// <summary>Keeps the posted file when the key is given and the file is well-formed XML.</summary>
        private JObject Upload(string contentType, string body)
        {
            string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9);
            Dictionary<string, string> fields = new Dictionary<string, string>();
            string fileName = null;
            foreach (string part in body.Split(new[] { boundary }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n");
                Match field = Regex.Match(part, "name=\"([^\"]*)\"(; filename=\"([^\"]*)\")?");
                if (split < 0 || !field.Success) continue;
                fields[field.Groups[1].Value] = part.Substring(split + 4, part.Length - split - 6);
                if (field.Groups[3].Success) fileName = Path.GetFileName(field.Groups[3].Value);
            }

            string key, file;
            if (!fields.TryGetValue("key", out key) || key.Length == 0) return new JObject(new JProperty("code", "-1"), new JProperty("result", "인증키가 없습니다."));
            if (fileName == null || !fields.TryGetValue("file", out file)) return new JObject(new JProperty("code", "-2"), new JProperty("result", "파일이 없습니다."));
            try { new XmlDocument().LoadXml(file); }
            catch (XmlException ex) { return new JObject(new JProperty("code", "-3"), new JProperty("result", "XML 형식 오류: " + ex.Message)); }

            File.WriteAllText(Path.Combine(_uploadFolder, fileName), file, new UTF8Encoding(false));
            return new JObject(new JProperty("code", "0"), new JProperty("result", fileName));
        }
    }
}
