using System;
using System.IO;
using Mbox2Pst;

namespace Example
{
    // Asks for the password of the PDF named on the command line and prints strCurrentPassword when the dialog ends.
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            using (var dialog = new textPdfPasswordCaption())
            {
                dialog.strFilePath = args[0];
                dialog.strFileName = Path.GetFileName(args[0]);
                dialog.ShowDialog();
                Console.WriteLine(dialog.strCurrentPassword);
            }
        }
    }
}
