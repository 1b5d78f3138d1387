// Stand-in for the Unity engine: WWWForm, fields to post with WWW (url-encoded, or multipart when it holds binary data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<string> names = new List<string>();
        readonly List<byte[]> values = new List<byte[]>();
        readonly List<string> fileNames = new List<string>();
        readonly List<string> types = new List<string>();
        readonly string boundary = "----form" + Guid.NewGuid().ToString("N");
        bool multipart;

        public void AddField(string fieldName, string value)
        {
            names.Add(fieldName);
            // A null value is posted here as an empty field, unlike Unity, whose AddField passes
            // the value straight to the encoding's GetBytes, which throws on null.
            values.Add(Encoding.UTF8.GetBytes(value ?? string.Empty));
            fileNames.Add(null);
            types.Add("text/plain; charset=\"utf-8\"");
        }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            multipart = true;
            names.Add(fieldName);
            values.Add(contents ?? new byte[0]);
            fileNames.Add(fileName ?? fieldName + ".dat");
            types.Add(mimeType ?? "application/octet-stream");
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                MemoryStream s = new MemoryStream();
                for (int i = 0; i < names.Count; i++)
                {
                    if (!multipart)
                    {
                        if (i > 0) s.WriteByte((byte)'&');
                        Write(s, Uri.EscapeDataString(names[i]) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(values[i])));
                        continue;
                    }
                    Write(s, "--" + boundary + "\r\nContent-Type: " + types[i] + "\r\nContent-disposition: form-data; name=\"" + names[i] + "\"");
                    if (fileNames[i] != null) Write(s, "; filename=\"" + fileNames[i] + "\"");
                    Write(s, "\r\n\r\n");
                    s.Write(values[i], 0, values[i].Length);
                    Write(s, "\r\n");
                }
                if (multipart) Write(s, "--" + boundary + "--\r\n");
                return s.ToArray();
            }
        }

        static void Write(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }
    }
}
