/*
 * Exercises the Selvadex.Core library through its public entry points, mostly by round trips. Data
 * written by one part is read back by its counterpart, or signed data is verified and then changed
 * to check that verification fails. Aspects are driven by hand through Run, which does what woven
 * code would do on entry to a Target method. Network and certificate tests stay local: the SOAP
 * test answers one request on a loopback HttpListener, and the certificate tests load the embedded
 * test PFX.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Caching;
using Selvadex.Core.Cryptography;
using Selvadex.Core.IO;
using Selvadex.Core.Net.Mail;
using Selvadex.Core.Net.Mail.Streams;
using Selvadex.Core.Security;
using Selvadex.Core.Threading.Locking;
using Selvadex.Core.Utils;
using Selvadex.Core.Validation;
using Selvadex.Core.Web.Services;
using Selvadex.Core.Web.Services.Security;
using Selvadex.Core.Web.UI;
using Xunit;

namespace Security.Tests.Core
{
    public class CoreTests
    {
        /// <summary>
        /// Its methods have empty bodies; only their parameters and attributes matter to the
        /// aspects.
        /// </summary>
        public class Target
        {
            /// <summary>
            /// name carries no attribute, yet the first test case expects a null check on it, so
            /// AssertAttribute checks unattributed parameters for null by default.
            /// </summary>
            public void Call(string name, [AssertNotNullEmpty] string code, [AssertMax(10)] int count) { }
            public void Exists(object argument) { }
            /// <summary>
            /// An empty check on an int parameter is what CompileTimeValidation must reject.
            /// </summary>
            public void WrongType([AssertNotEmpty] int number) { }
        }

        private static MethodExecutionEventArgs Run(BoundaryMethodAspect aspect, string method, params object[] args)
        {
            // Looking up the method by name works because each Target method name is unique; an
            // overload would make the lookup ambiguous.
            aspect.RuntimeInitialization(typeof(Target).GetMethod(method));
            // Callers reuse the returned event args for OnExit, since the aspect keeps per-call
            // state in their CustomData.
            var e = new MethodExecutionEventArgs(new Target(), args, null);
            aspect.OnEnter(e);
            return e;
        }

        [Theory]
        [InlineData(null, "c", 1, typeof(ArgumentNullException), "name must not be null.")]
        [InlineData("n", "", 1, typeof(ArgumentException), "must not be empty.")]
        [InlineData("n", "c", 11, typeof(ArgumentException), "must not be equal to or greater than 10.")]
        public void Assert_aspect_rejects_arguments_with_resource_message(string name, string code, int count, Type expected, string message)
        {
            var ex = Assert.Throws(expected, () => Run(new AssertAttribute(), "Call", name, code, count));
            // StartsWith is used because ArgumentException may append the parameter name to
            // Message.
            Assert.StartsWith(message, ex.Message);
            // Values inside the limits pass: 9 is below the maximum of 10, and the message above
            // shows that 10 itself is rejected.
            Run(new AssertAttribute(), "Call", "n", "c", 9);
        }

        [Fact]
        public void Assert_aspect_argument_must_exist_and_wrong_target_type()
        {
            // new object[] { null } passes one null argument; a bare null would bind as a null
            // params array.
            Assert.Throws<ArgumentNullException>(() => Run(new AssertAttribute { DefaultAssertType = DefaultAssertType.ArgumentMustExist }, "Exists", new object[] { null }));
            var ex = Assert.Throws<AssertTargetException>(() => new AssertAttribute().CompileTimeValidation(typeof(Target).GetMethod("WrongType")));
            // The message names the allowed parameter types, string and Guid.
            Assert.Contains("parameter number of Security.Tests.Core.CoreTests+Target.WrongType must be of type System.String or System.Guid", ex.Message);
        }

        [Fact]
        public void Cache_scope_from_aspect_stores_into_parent_and_ends_on_exit()
        {
            var owner = new object();
            // The outer cache becomes Cache.Current and writes into storage tied to owner.
            using (var outer = new Cache(new ObjectCacheStorage(owner)))
            {
                var aspect = new CacheAttribute();
                var e = Run(aspect, "Exists", new object());
                // OnEnter opened a nested cache, which is now the current one.
                Assert.NotSame(outer, Cache.Current);
                Cache.StoreToCache("k", 42);
                Assert.Equal(42, Cache.GetFromCache("k"));
                // Ending the nested scope restores the outer cache as current.
                aspect.OnExit(e);
                Assert.Same(outer, Cache.Current);
                // A new storage over the same owner sees the value, so the nested cache passed its
                // entries on to the outer cache's storage.
                Assert.Equal(42, new ObjectCacheStorage(owner).Get("k"));
                // CustomData keeps the nested cache under the aspect instance; disposing it a
                // second time throws instead of being ignored.
                var ex = Assert.Throws<NotSupportedException>(() => ((ICache)e.CustomData[aspect]).Dispose());
                Assert.Equal("Selvadex.Core.Caching.Cache: this object has already been disposed of.", ex.Message);
            }
            // With no cache current, lookups return null.
            Assert.Null(Cache.GetFromCache("k"));
        }

        [Fact]
        public void Csv_writes_table_and_reads_quoted_fields()
        {
            var table = new DataTable();
            table.Columns.Add("A");
            table.Columns.Add("B");
            table.Rows.Add("1", "x y");
            // The second row holds the separator and quotes, which the writer must quote and
            // escape.
            table.Rows.Add("2", "a;\"b\"");
            var ms = new MemoryStream();
            // Disposing the writer flushes it; ToArray still works on a MemoryStream after it has
            // been closed.
            using (var w = new CsvWriter(ms)) { w.Write(table); }
            var r = new CsvReader(new MemoryStream(ms.ToArray()));
            var read = r.ReadHeader();
            // Only the first two columns are compared.
            Assert.Equal(new object[] { "1", "x y" }, r.ReadDataRow(read).ItemArray.Take(2));
            Assert.Equal(new object[] { "2", "a;\"b\"" }, r.ReadDataRow(read).ItemArray.Take(2));

            // Fields are separated by semicolons. Inside quotes, a doubled quote stands for one
            // quote, and quoting lets a field hold a semicolon.
            r = new CsvReader(new MemoryStream(Encoding.ASCII.GetBytes("A;B;C\r\n\"\";\"a\"\"b\";\"c;d\"\r\n")));
            // A quoted empty field is read as an empty string.
            Assert.Equal(new object[] { "", "a\"b", "c;d" }, r.ReadDataRow(r.ReadHeader()).ItemArray);
        }

        [Fact]
        public void Mime_message_saves_and_loads_base64_and_quoted_printable_parts()
        {
            var message = new MultiPartMessage();
            message.MIMEHeader.MIMEVersion = "1.0";
            message.MIMEHeader.ContentType = "multipart/related";
            message.MIMEHeader.MultiPartBoundary = "----=_NextPart";
            // The same non-ASCII text is stored once per transfer encoding, so both decoders are
            // checked.
            foreach (var encoding in new[] { "base64", "quoted-printable" })
            {
                var part = new MultiPart();
                part.MIMEHeader.ContentType = "text/html";
                part.MIMEHeader.Charset = "utf-8";
                part.MIMEHeader.ContentTransferEncoding = encoding;
                part.Text = "Žluťoučký kůň = " + encoding;
                message.Parts.Add(part);
            }
            var plain = new MultiPart();
            plain.MIMEHeader.ContentType = "text/plain";
            plain.MIMEHeader.ContentTransferEncoding = "7bit";
            plain.Text = "plain = 7bit";
            // Inserting the plain part first checks that part order survives the save.
            message.Parts.Insert(0, plain);
            // The saved text uses CRLF line ends, as MIME requires.
            var sw = new StringWriter { NewLine = "\r\n" };
            message.Save(sw);
            // Encoding as ASCII works because the non-ASCII text was written as base64 or
            // quoted-printable.
            var loaded = MultiPartMessage.LoadFromStream(new MultiPartMessageStream(new MemoryStream(Encoding.ASCII.GetBytes(sw.ToString()))));
            // StartsWith is used because the loaded plain text may keep a trailing line break.
            Assert.StartsWith("plain = 7bit", loaded.Parts[0].Text);
            Assert.Equal(new[] { "Žluťoučký kůň = base64", "Žluťoučký kůň = quoted-printable" }, loaded.Parts.Skip(1).Select(p => p.Text));

            // A last header line ending in ";" is followed by the blank line that ends the header.
            var raw = "Content-Type: multipart/related; boundary=b\r\n\r\n\r\n--b\r\nContent-Transfer-Encoding: base64\r\nContent-Type: text/plain;\r\n\r\nQQ==\r\n--b--\r\n";
            // The load runs on a task with a five-second wait, so the test fails instead of
            // hanging if the parser stalls on this header shape.
            var load = Task.Run(() => MultiPartMessage.LoadFromStream(new MultiPartMessageStream(new MemoryStream(Encoding.ASCII.GetBytes(raw)))));
            Assert.True(load.Wait(5000));
            // Result is read only after Wait returned true; the base64 body decodes to a single
            // byte.
            Assert.Equal(new byte[] { 65 }, load.Result.Parts[0].Bytes);

            var b64 = new Base64Stream(new MemoryStream(Encoding.ASCII.GetBytes("QQ==\r\n")));
            // Base64Stream returns just the one decoded byte and stops at the trailing line break,
            // though the buffer has room for eight.
            Assert.Equal(1, b64.Read(new byte[8], 0, 8));
        }

        [Fact]
        public void Encryption_round_trips_and_rejects_wrong_key()
        {
            // The salt is sixteen ASCII bytes, and the key is freshly generated.
            byte[] key = EncryptionUtils.GenerateKey(), salt = Encoding.ASCII.GetBytes("0123456789abcdef");
            var hash = new byte[] { 1, 2, 3, 250 }.Encrypt(key, salt);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, hash.Decrypt(key, salt));
            // ThrowsAny accepts CryptographicException or any subclass, whichever one decryption
            // raises for the wrong key.
            Assert.ThrowsAny<CryptographicException>(() => hash.Decrypt(EncryptionUtils.GenerateKey(), salt));
            // The string overload round trips non-ASCII characters; the third argument is passed
            // as null.
            Assert.Equal("Lékař", "Lékař".Encrypt(key, salt).Decrypt(key, salt, null));
        }

        // Self-signed test certificate "CN=Test" with its RSA key, password "pw".
        private const string Pfx = "MIIF9QIBAzCCBb8GCSqGSIb3DQEHAaCCBbAEggWsMIIFqDCCAqcGCSqGSIb3DQEHBqCCApgwggKUAgEAMIICjQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIpMvqkDvIvYoCAggAgIICYJtRcMaLKow3BsJnEQSKffoWbbgyzlbHdCYJtye4lJmW1fhcItpWYvLoGUWCKTSk9btxW5+7EpECqUT04zhh3VsBH2qIT6YumkCoUVAwMBtbBVxAmf/IUXXEzDWuiMM1A/2wasLDxctq7uLymSLAPKeTJTbTin7BZQNaJ5ucRasMZnh5ZEP9Xxo4/jLm7gJiizUJYr+AUW4ZCnr6i4ARV/6xkQkoOB+0bxSP0Za9VgDoGXta6laojth6JUEi/GcI/Z2S+XKHns3bFObg1nxS6L4Ow/aOYKDw/eTpbYJ6v7/Fv/e85QQxDo3myZtZPRs9ZBkO2xvkNTOqUjWxDVdJMlMKzAwlULwyPz4q+6OYSyw9sHneqIdc5oSs1Mydt/o1ZImW9hGXS4+Bxq4y7d2O7LSyt35njWd/h67B7yLi6zg44F1QG1EilONCLat5lcWYNiSPHBUm0Mz+Bd9AYYUKKrtfqEoo83sQg+89sa8Mp81rjhbxAJ5x753XbWg4RXRTpxC4Rh3Zjc1IenPzikzHUzUiYJwAdweBGMiyY5WeiQEvDr1ahV0VG8RTKAzUSvjXOjkbbtQyjyXWezubn8tvmAhQovaOURoZTxgHi1iOfV8lE3egeO5a5MBAHah/a8cUb37oS0Ek1FPGmo5MOhiDcHu4JM2YSPFiqaC+CkcwZPqKUPAxACXdJGF8et3aStVcP86BYKxs0URftSDc0j91BmaxZIt9gc60YOyqB0kvNMZI0SD4geBxM7cAzljz5vh3968Yf8h+/8U7hZELcmgIpBjSPvgaBeuZLHrGB65r9vfsMIIC+QYJKoZIhvcNAQcBoIIC6gSCAuYwggLiMIIC3gYLKoZIhvcNAQwKAQKgggKmMIICojAcBgoqhkiG9w0BDAEDMA4ECB91cWH+jggNAgIIAASCAoBZIIFGfS1jtihxqcnBAYp6vzb1FBEb794BrdDctlcam8xPrIep9Uaolu2MS2mchIJKjvR3aFGgZo5faTgyUkpUfOfb+eI1J8+pLH+AD13rpA8IX21xEqvdGU/zr8pC3IIHYqA05vbLYOdvt8y4WqTgSyv49kMYVOrZnmHt2m+o3fAcONaU5d/B1kbj5Bq6VVJcZ4Pb2pY+wpXEE6MY1Mpo9GK2xPmPoVSbc8GpAp5Z9glY3Avz13VkXROmWZrughbWPHbKPhteViCZgw8QvozAuD6vwqsFQYLeIO1oT8l/qhaTETzK2xOELzfEof/tQOW0/CJoCYYjhm8vBWkteCx0e2nm+QPiSATkSj4SD3BIWnZVg3wsd6kxKPfZ0uIrS7EtUkb28Z3hjOml5U4V0NHt94hha5toHu4UuaNOPFKzp7A3ovUHMQQcOy4iA6pfOcpUjwKQLm/pR2X8n9kDVW7kOcReBZOsHTJiJBSCXZVaXcP1BTJHu67lrVpm8z20NElScrlSxMLXVNktTmmMSDYTStOw+8Z3F1WmSZJdEmMghZBAnkHAsDImup5aD2KsYc4aKdpOo6nklleRPId/3FKbQa6zvrbXqUTD23DERx5jWuGCTOvitB2kEUYhql5VhFWUv16Z0wM81Cg2bJIz5bE2SoaUw4BZcKqI0zoOa5f053uEwM2n1ZU9tNZWPfwFNSO4pPDuO3iR7LTOAlbtsm9D30vIQJ3ZbytzGBwoKTL1AddHsC000sy8mVusylPBkUDrmy4+Td3eMWASfCVD+ANu8hqHlzontqVLIJn7R2EJ8E3oWKKFFG2OR1jCrk3a2EaHhfsDfm6xJPCwVjP4JYf6MSUwIwYJKoZIhvcNAQkVMRYEFIZIKA4diwnTjNIrSF1cHca1pegzMC0wITAJBgUrDgMCGgUABBRNtDgAdZu77axbtpyT5v/SV9QY/AQIS+StVQv4Ibc=";

        [Fact]
        public void Pfx_scope_loads_certificate_with_private_key()
        {
            using (var scope = new X509CertificateScope(Convert.FromBase64String(Pfx), "pw"))
            {
                // The scope registers itself as current while it is open.
                Assert.Same(scope, X509CertificateScope.Current);
                Assert.Equal("CN=Test", scope.GetX509Certificate2().Subject);
                Assert.True(scope.GetX509Certificate2().HasPrivateKey);
            }
            // Disposing the scope clears Current.
            Assert.Null(X509CertificateScope.Current);
        }

        [Fact]
        public void Xml_signature_verifies_with_the_signing_certificate()
        {
            var cert = new X509Certificate2(Convert.FromBase64String(Pfx), "pw");
            // PreserveWhitespace keeps the document unchanged between signing and verification.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml("<recept><id>1</id></recept>");
            new XmlSignatureProvider { SigningCertificate = cert }.Sign(doc);
            var signed = new SignedXml(doc);
            signed.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            // The second argument, true, verifies the signature only and skips the chain
            // validation that a self-signed certificate would fail.
            Assert.True(signed.CheckSignature(cert, true));
            // Changing the signed content must break verification, which shows that the signature
            // covers the element text.
            doc.DocumentElement.FirstChild.InnerText = "2";
            var tampered = new SignedXml(doc);
            tampered.LoadXml((XmlElement)doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
            Assert.False(tampered.CheckSignature(cert, true));
        }

        [Fact]
        public void Soap_client_sends_signed_envelope_and_returns_response()
        {
            var rsa = new RSACryptoServiceProvider(1024);
            var listener = new HttpListener();
            // Next(20000) gives 0 to 19999, so the port lies between 20000 and 39999.
            var port = 20000 + new Random().Next(20000);
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string action = null, body = null;
            // The server task handles exactly one request: it records the SOAPAction header and
            // the body, then replies with a fixed XML body.
            var server = Task.Run(() =>
            {
                var ctx = listener.GetContext();
                action = ctx.Request.Headers["SOAPAction"];
                body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                var reply = Encoding.UTF8.GetBytes("<ok/>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            });
            // The listener is closed in finally, which frees the port even when the client call
            // throws.
            try
            {
                var client = new CustomSoapHttpClientProtocol { Url = "http://127.0.0.1:" + port + "/", XmlSignatureProvider = new SoapSignatureProvider { SigningKey = rsa } };
                // Invoke returns the reply body as text.
                Assert.Equal("<ok/>", client.Invoke("urn:sign", "<sign xmlns='urn:x'/>"));
                // Waiting for the server task ensures action and body are set before they are
                // checked.
                server.Wait();
            }
            finally { listener.Close(); }
            Assert.Equal("urn:sign", action);
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(body);
            // The envelope's first child must be the SOAP header, and the header's first child
            // must be the signature.
            var header = doc.DocumentElement.FirstChild;
            Assert.Equal("Header", header.LocalName);
            Assert.Equal("Signature", header.FirstChild.LocalName);
        }

        [Fact]
        public void Validation_result_localizes_errors_and_nests_enumeration()
        {
            var result = new ValidationResult();
            // A localizable error takes a resource key and arguments; the expected message is that
            // resource with Name and 10 filled in.
            result.AddLocalizableError(1, "VAL_LENGTH_EXCEEDED", null, this, null, "Name", "Name", 10);
            result.AddWarning(2, "warn", this, null, "Code");
            Assert.Equal("Длина значения Name больше чем 10 символов.", result[0].Message);
            // Enumerating the result inside its own enumeration yields 2 × 2 = 4 items, so each
            // enumeration runs independently.
            Assert.Equal(4, result.SelectMany(a => result, (a, b) => b).Count());
            // Check(true) throws while an error is present.
            Assert.Throws<ValidationException>(() => result.Check(true));
            var error = result[0];
            result.RemoveError(error);
            // Removing the same error twice is tolerated.
            result.RemoveError(error);
            // With only the warning left, Check(true) passes, so warnings alone do not make it
            // fail.
            result.Check(true);
            result.AddError(3, "error", this, null, "Name");
            Assert.Throws<ValidationException>(() => result.Check(true));
        }

        [Theory]
        [InlineData("12", typeof(int), 12)]
        [InlineData("true", typeof(bool), true)]
        [InlineData(null, typeof(int?), null)]
        public void String_parsers_convert_to_target_type(string s, Type type, object expected)
        {
            // A null string parses to null for a nullable target type.
            Assert.Equal(expected, StringUtils.Parse(s, type));
        }

        private class Granted : Permission
        {
            public bool Value;
            /// <summary>
            /// Copy returns the same instance and Demand does nothing, so only IsGranted drives the
            /// combined permission.
            /// </summary>
            public override System.Security.IPermission Copy() { return this; }
            public override void Demand() { }
            public override bool IsGranted() { return Value; }
        }

        [Fact]
        public void Combined_permission_is_granted_by_any_and_demand_throws_otherwise()
        {
            var inner = new Granted { Value = true };
            var combined = new CombinedPermission(new Granted(), inner);
            // One granted member is enough.
            Assert.True(combined.IsGranted());
            inner.Value = false;
            // The inner value is read again on each call rather than cached.
            Assert.False(combined.IsGranted());
            // Granted.Demand does nothing, so the SecurityException comes from CombinedPermission
            // itself when no member is granted.
            Assert.Throws<SecurityException>(() => new CombinedPermission(new Granted()).Demand());
        }

        /// <summary>
        /// With an ellipsis, "abcdef" trimmed to 5 keeps two characters plus three dots; at a
        /// maximum of 3 or less the result is only dots, as many as the maximum.
        /// </summary>
        [Theory]
        [InlineData("abcdef", 5, true, "ab...")]
        [InlineData("abcdef", 2, true, "..")]
        [InlineData("abcdef", 3, true, "...")]
        [InlineData("abcdef", 2, false, "ab")]
        public void Utils_trim_to_max_length(string s, int max, bool ellipsis, string expected)
        {
            Assert.Equal(expected, s.TrimEndToMaxLength(max, ellipsis));
        }

        [Fact]
        public void Utils_used_by_callers()
        {
            // AddAttr adds a space-separated word only once.
            Assert.Equal("a Required", "a".AddAttr("Required").AddAttr("Required"));
            // RemoveAttr drops the word together with its separating space.
            Assert.Equal("a", "a Required".RemoveAttr("Required"));
            // GetTargetType unwraps Nullable<T>.
            Assert.Equal(typeof(int), typeof(int?).GetTargetType());
            Assert.Empty(((IEnumerable<int>)null).NullToEmpty());
            // The exception messages are joined outermost first, with " --> " between them.
            Assert.Equal("a --> b", new Exception("a", new Exception("b")).GetCompleteExceptionMessage());
        }

        private class Lock : IBusinessLock { public string Value { get; set; } }

        private class LockDao : IBusinessLockDao<Lock>
        {
            public readonly HashSet<string> Held = new HashSet<string>();
            /// <summary>
            /// Acquiring returns null when the value is already held; the scope is expected to turn
            /// that into a BusinessLockException.
            /// </summary>
            public Lock AcquireNewBusinessLock(string value, DateTime? validTo = null) { return Held.Add(value) ? new Lock { Value = value } : null; }
            public int ReleaseBusinessLock(string value) { return Held.Remove(value) ? 1 : 0; }
        }

        [Fact]
        public void Business_lock_scope_acquires_once_per_value_and_releases()
        {
            var dao = new LockDao();
            using (BusinessLockScope<Lock>.CreateBusinessLockScope(dao, "R1"))
            {
                // A nested scope for a value already held does not release it when it ends; the
                // lock stays until the outer scope closes.
                using (BusinessLockScope<Lock>.CreateBusinessLockScope(dao, "R1")) { }
                Assert.Contains("R1", dao.Held);
                var busy = new LockDao();
                busy.Held.Add("R2");
                // A DAO that already holds R2 refuses it, so creating the scope throws.
                Assert.Throws<BusinessLockException>(() => BusinessLockScope<Lock>.CreateBusinessLockScope(busy, "R2"));
            }
            // Ending the outer scope releases R1 and clears Current.
            Assert.Empty(dao.Held);
            Assert.Null(BusinessLockScope<Lock>.Current);
        }

        [Fact]
        public void JavaScript_writer_renders_jquery_call_and_checks_nesting()
        {
            var sw = new StringWriter();
            var js = new JavaScriptTextWriter(sw);
            js.WriteJQueryFunctionCall("#id", "val", "x").WriteEndOfStatement();
            // A jQuery call renders the selector in double quotes and string arguments in single
            // quotes.
            Assert.Contains("$( \"#id\" ).val( 'x' );", sw.ToString());
            js.RenderBeginFunctionCall("alert").RenderEndFunctionCall();
            Assert.EndsWith("alert()", sw.ToString());
            js.WriteJQueryFunctionCall("#id", "text", "it's");
            // A single quote inside a single-quoted argument is escaped with a backslash.
            Assert.EndsWith("( 'it\\'s' )", sw.ToString());
            js.WriteLiteral("a\\\"b");
            // WriteLiteral wraps the text in double quotes and escapes both the backslash and the
            // quote.
            Assert.EndsWith("\"a\\\\\\\"b\"", sw.ToString());
            // Calling RenderEndCollection after RenderBeginJson is rejected as a nesting mismatch
            // with an IOException.
            Assert.Throws<IOException>(() => js.RenderBeginJson().RenderEndCollection());
        }

        /// <summary>
        /// XmlSerializer needs a public type, so this nested class is public.
        /// </summary>
        public class Item { public int A; }

        [Fact]
        public void Xml_serializer_factory_reuses_serializer_per_type_and_root()
        {
            var s = Selvadex.Core.Xml.XmlSerializerFactory.GetSerializer(typeof(Item), new XmlRootAttribute("item"));
            // A new but equal XmlRootAttribute still returns the same serializer, so the cache
            // matches on the root's values, not on the attribute instance.
            Assert.Same(s, Selvadex.Core.Xml.XmlSerializerFactory.GetSerializer(typeof(Item), new XmlRootAttribute("item")));
            var sw = new StringWriter();
            s.Serialize(sw, new Item { A = 3 });
            // The serializer uses the given root name instead of the class name.
            Assert.Contains("<item", sw.ToString());
        }
    }
}
