/*
 * Tests the password dialog with xUnit against real PDF files. Each test gets a new temporary file
 * and a shown dialog pointed at it. WritePdf fills the file, with or without encryption, and Save
 * types a password and clicks OK through Click, which closes and records any forms the click
 * opens.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Mbox2Pst;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PdfPasswordDialog.Tests
{
    public class PasswordDialogTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file, so the path exists even in tests that never call
        /// WritePdf, such as the cancel test.
        /// </summary>
        private readonly string path = Path.GetTempFileName();
        private readonly textPdfPasswordCaption dialog = new textPdfPasswordCaption();

        public PasswordDialogTests()
        {
            dialog.strFilePath = path;
            dialog.strFileName = "report.pdf";
            // Show keeps the dialog modeless, so the test can keep driving it.
            dialog.Show();
        }

        public void Dispose()
        {
            dialog.Dispose();
            File.Delete(path);
        }

        // Writes a one-page PDF to path, encrypted for userPassword unless it is null.
        private void WritePdf(string userPassword)
        {
            // The PDF is built in memory first because PdfEncryptor reads finished PDF bytes
            // through a PdfReader.
            var plain = new MemoryStream();
            var document = new Document();
            PdfWriter.GetInstance(document, plain);
            document.Open();
            document.Add(new Paragraph("Hello"));
            document.Close();
            using (var file = File.Create(path))
            {
                if (userPassword == null)
                    plain.WriteTo(file);
                else
                    PdfEncryptor.Encrypt(new PdfReader(plain.ToArray()), file, true, userPassword, "owner", 0);
            }
        }

        // Clicks a button; returns the titles of the message boxes it opened, which are closed.
        private string[] Click(string button)
        {
            var titles = new List<string>();
            // The forms timer ticks on this thread's message loop, so it still fires while
            // PerformClick waits inside a modal box.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    // ToList takes a copy because closing a form changes Application.OpenForms,
                    // and every form except the dialog gets closed, which is why test
                    // parallelization is turned off.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != dialog).ToList())
                    {
                        titles.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                ((Button)dialog.Controls[button]).PerformClick();
            }
            return titles.ToArray();
        }

        private string[] Save(string password)
        {
            // Controls are found by name, so renaming textBoxPassword or btnOk breaks these tests.
            dialog.Controls["textBoxPassword"].Text = password;
            return Click("btnOk");
        }

        [Fact]
        public void RightPasswordHidesDialogAndKeepsPassword()
        {
            WritePdf("secret");
            Assert.Empty(Save("secret"));
            Assert.False(dialog.Visible);
            Assert.Equal("secret", dialog.strCurrentPassword);
            Assert.Equal("report.pdf", dialog.Text);
        }

        [Fact]
        public void WrongPasswordAlertsAndStays()
        {
            WritePdf("secret");
            Assert.Equal(new[] { "Alert" }, Save("wrong"));
            Assert.True(dialog.Visible);
        }

        [Fact]
        public void EmptyPasswordAlertsEvenWhenPdfNeedsNone()
        {
            WritePdf(null);
            Assert.Equal(new[] { "Alert" }, Save(""));
            Assert.True(dialog.Visible);
        }

        [Fact]
        public void CancelClosesDialog()
        {
            Assert.Empty(Click("btnCancel"));
            Assert.True(dialog.IsDisposed);
        }
    }
}
