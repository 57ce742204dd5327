/*
 * Main has an empty body, so running the executable does nothing.
 */
namespace Daltetec.ElRecept.SignerConsole {
    class Program {
        static void Main(string[] args) {
        }
    }
}
