/*
 * Stores a header as a name-to-value map and treats the Content-Type value as a first segment
 * followed by ';'-separated name="value" parameters. The content type, boundary and charset
 * accessors all parse that one Content-Type entry and cache their results in three fields. Any
 * SetValue on Content-Type clears all three caches, so the next read parses again. Setters rebuild
 * the whole Content-Type string through BuildContentType, changing only the targeted segment and
 * keeping the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selvadex.Core.Net.Mail
{
    [Serializable]
    public class MIMEHeader
    {
        public const string MIME_VERSION_NAME = "MIME-Version";
        public const string CONTENT_TYPE_NAME = "Content-Type";
        public const string MULTI_PART_BOUNDARY_NAME = "boundary";
        public const string CHARSET = "charset";
        public const string CONTENT_LOCATION = "Content-Location";
        public const string CONTENT_TRANSFER_ENCODING = "Content-Transfer-Encoding";

        /// <summary>
        /// Uses the default string comparer, so header names match case-sensitively, and setting an
        /// existing name overwrites its value.
        /// </summary>
        private readonly IDictionary<string, string> values = new Dictionary<string, string>();
        
        public int Count { get { return values.Count; } }
        public IEnumerable<string> Names { get { return values.Keys; } }

        public string MIMEVersion
        {
            get { return GetValue(MIME_VERSION_NAME); }
            set { SetValue(MIME_VERSION_NAME, value); }
        }
        public string ContentType
        {
            // Example: for "multipart/related; boundary="abc"" this caches "multipart/related". A
            // null parse result is not cached, so a missing header is parsed again on every read.
            get { return contentType ?? (contentType = ParseContentType(GetValue(CONTENT_TYPE_NAME), null)); }
            set
            {
                SetValue(CONTENT_TYPE_NAME, BuildContentType(value, null));
                // Assigned after SetValue, which has just cleared every cache, so this cache holds
                // the new value while the other two are parsed again on demand.
                contentType = value;
            }
        }
        public string MultiPartBoundary
        {
            get
            {
                return
                    multiPartBoundary ??
                    (multiPartBoundary = ParseContentType(GetValue(CONTENT_TYPE_NAME), MULTI_PART_BOUNDARY_NAME));
            }
            set
            {
                SetValue(CONTENT_TYPE_NAME, BuildContentType(value, MULTI_PART_BOUNDARY_NAME));
                multiPartBoundary = value;
            }
        }
        public string Charset
        {
            get
            {
                return
                    charset ?? (charset = ParseContentType(GetValue(CONTENT_TYPE_NAME), CHARSET));
            }
            set
            {
                SetValue(CONTENT_TYPE_NAME, BuildContentType(value, CHARSET));
                charset = value;
            }
        }
        public string ContentLocation
        {
            get { return GetValue(CONTENT_LOCATION); }
            set { SetValue(CONTENT_LOCATION, value); }
        }
        public string ContentTransferEncoding
        {
            get { return GetValue(CONTENT_TRANSFER_ENCODING); }
            set { SetValue(CONTENT_TRANSFER_ENCODING, value); }
        }

        private string contentType, multiPartBoundary, charset;

        public string GetValue(string name)
        {
            string value;
            // Returns null for an absent name, because TryGetValue leaves the out value at its
            // default.
            values.TryGetValue(name, out value);
            return value;
        }
        public void SetValue(string name, string value)
        {
            values[name] = value;
            if (name == CONTENT_TYPE_NAME)
            {
                multiPartBoundary = contentType = charset = null;
            }
        }

        protected string ParseContentType(string s, string parameterName)
        {
            if (string.IsNullOrEmpty(s)) return null;
            string[] parameters = s.Split(';');

            if (parameterName == null) return parameters[0].Trim();

            int i = FindParameter(parameters, parameterName);
            if (i < 0) return null;

            // Example: the segment " boundary="abc"" gives ""abc"" from GetParameterVaue and abc
            // once the quotes are trimmed.
            return GetParameterVaue(parameters[i]).Trim('"');
        }
        protected string BuildContentType(string value, string paramName)
        {
            string s = GetValue(CONTENT_TYPE_NAME);
            // A null or empty value leaves the header as it is and returns its current text.
            if (string.IsNullOrEmpty(value)) return s;
            List<string> parameters;
            if (string.IsNullOrEmpty(s))
                parameters = new List<string>();
            else
                parameters = s.Split(';').ToList();
            int i = FindParameter(parameters, paramName);
            if (i < 0)
            {
                // A new content type goes in front of any existing parameters, while a new
                // parameter is appended with a leading space and its value quoted.
                if (paramName == null)
                    parameters.Insert(0, value);
                else
                    parameters.Add(string.Format(" {0}=\"{1}\"", paramName, value));
            }
            else
            {
                // Example: with "text/html; charset="utf-8"" and Charset set to iso-8859-2,
                // segment 1 becomes ' charset="iso-8859-2"', and the join gives text/html;
                // charset="iso-8859-2".
                if (paramName == null)
                    parameters[i] = value;
                else
                    parameters[i] = string.Format(" {0}=\"{1}\"", paramName, value);
            }
            return string.Join(";", parameters);
        }

        /// <summary>
        /// For a null name, returns 0 if the list has any entries. Otherwise it returns the index
        /// of the first segment, segment 0 included, whose text starts with the name after leading
        /// spaces are dropped; the prefix match is case-sensitive. Returns -1 when no segment
        /// matches.
        /// </summary>
        protected int FindParameter(IEnumerable<string> parameters, string paramName)
        {
            int i = 0;
            if (paramName != null)
            {
                foreach (string p in parameters)
                {
                    if (p.TrimStart().StartsWith(paramName))
                        break;
                    i++;
                }
            }

            if (parameters.Count() > i)
                return i;
            return -1;
        }
        protected string GetParameterVaue(string text)
        {
            // If the text has no '=', IndexOf gives -1 and the whole segment is returned.
            int i = text.IndexOf('=');
            return text.Substring(i + 1);
        }
    }
}
