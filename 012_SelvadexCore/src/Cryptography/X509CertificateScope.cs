/*
 * Async scope that loads an X509 certificate from raw bytes on a thread-pool task started in the
 * constructor. The bytes are written to a temporary file and the certificate is read from that
 * path. GetX509Certificate2 blocks until loading ends. Dispose ends the scope, waits for the load,
 * and then deletes the temporary file on a background task.
 */
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Selvadex.Core.Cryptography
{
    public class X509CertificateScope : AsyncScope<X509CertificateScope>
    {
        private string filename;
        private readonly Task<X509Certificate2> certificateTask;

        public X509CertificateScope(byte[] data, string password)
        {
            certificateTask = Task.Run(() => LoadCertificateFromBlob(data, password, null));
            InitializeScope();
        }

        public X509CertificateScope(byte[] data, string password, X509KeyStorageFlags storageFlags)
        {
            certificateTask = Task.Run(() => LoadCertificateFromBlob(data, password, storageFlags));
            InitializeScope();
        }

        public X509Certificate2 GetX509Certificate2()
        {
            // Task.Result wraps any load failure, such as a wrong password, in an
            // AggregateException.
            return certificateTask.Result;
        }

        public override void Dispose()
        {
            base.Dispose();
            try
            {
                // Waiting first ensures filename is assigned and the file has been read before it
                // is deleted. A load failure is rethrown here after the finally block has started
                // the deletion.
                certificateTask.Wait();
            }
            finally
            {
                if (filename != null)
                {
                    Task.Run(() => File.Delete(filename));
                }
            }
        }

        protected X509Certificate2 LoadCertificateFromBlob(byte[] data, string password, X509KeyStorageFlags? storageFlags)
        {
            filename = Path.GetTempFileName();
            File.WriteAllBytes(filename, data);
            return storageFlags.HasValue ? new X509Certificate2(filename, password, storageFlags.Value) : new X509Certificate2(filename, password);
        }
    }
}
