/*
 * Optionally writes bytes to a file, then opens the file by starting a process while a CursorScope
 * is active. The process is either the file itself or a separate program that is given the file
 * name as its argument.
 */
using System.Diagnostics;
using System.IO;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Controls.Wpf;

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
  public class FileResult : ProcessResult
  {
    public FileResult(string fileName)
      : base(fileName)
    {
      this.FileName = fileName;
    }
    public FileResult(string processName, string fileName)
      : base(processName)
    {
      this.FileName = fileName;
    }
    public FileResult(string fileName, byte[] content)
      : base(fileName)
    {
      this.FileName = fileName;
      this.Content = content;
    }
    public FileResult(string processName, string fileName, byte[] content)
      : base(processName)
    {
      FileName = fileName;
      this.Content = content;
    }

    public string FileName { get; set; }
    public byte[] Content { get; set; }

    [Log]
    [Assert]
    public override void ExecuteResult(IInputController inputController)
    {
      using (var cursorScope = new CursorScope())
      {
        // The write comes first and overwrites any existing file, so the started process opens the
        // new bytes.
        if (Content != null)
          File.WriteAllBytes(FileName, Content);
        // When the names are equal the file is started by itself; otherwise ProcessName is run
        // with FileName as its argument.
        if (ProcessName == FileName)
          Process.Start(FileName);
        else
          Process.Start(ProcessName, FileName);
      }
    }
  }
}
