/*
 * Asks for a PDF's password and checks it by opening the file with iTextSharp's PdfReader. The
 * caller sets strFilePath and strFileName before showing the form, and Load shows the file name in
 * the title bar. On OK, the typed text goes into strCurrentPassword and is passed to PdfReader as
 * UTF-8 bytes. If the reader throws, a warning appears and the form stays open; otherwise the
 * reader is closed and the form hidden. Cancel closes the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Mbox2Pst
{
    public class textPdfPasswordCaption : Form
    {
        public string strFileName;
        public string strFilePath;
        private IContainer components;
        private Button btnOk;
        private TextBox textBoxPassword;
        private Button btnOpenPdf;
        /// <summary>
        /// Set on every OK click, even when the text is empty or rejected, so its value alone does
        /// not prove the password opened the file.
        /// </summary>
        public string strCurrentPassword;
        private Label lblEnterPassword;
        private Label lblPasswordLabel;
        private Button btnCancel;

        public textPdfPasswordCaption()
        {
            this.InitializeComponent();
        }

        private void PasswordForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void PasswordForm_Load(object sender, EventArgs e)
        {
            // Load runs after InitializeComponent, so this replaces the "Required Password" title.
            this.Text = strFileName;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                strCurrentPassword = textBoxPassword.Text;
                if (strCurrentPassword == string.Empty)
                {
                    MessageBox.Show("Please Enter Password", @"Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                iTextSharp.text.pdf.PdfReader pdfReader;
                try
                {
                    // Any exception here, including one for a missing or unreadable file, is
                    // reported as an incorrect password.
                    pdfReader = new iTextSharp.text.pdf.PdfReader(strFilePath, Encoding.UTF8.GetBytes(strCurrentPassword));
                }
                catch
                {
                    MessageBox.Show("Incorrect Password", @"Alert", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The reader serves only as a check, so it is closed at once to release the file.
                if (pdfReader != null)
                    pdfReader.Close();
                // Hide keeps the form object alive, so the caller can still read
                // strCurrentPassword.
                Hide();
            }
            catch
            {
            }
        }

        private void BtnOpenPdf_Click(object sender, EventArgs e)
        {
            Process.Start(new ProcessStartInfo(@"http://www.pdfvendor.example/tutorials/gmail_free_offer.htm"));
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(@"http://www.pdfvendor.example/container/download_now.htm"));
        }

        private void LinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(@" http://www.pdfvendor.example/podcast/podcast_stat.htm"));
        }

        private void LinkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(new ProcessStartInfo(@"http://www.pdfvendor.example/container/download_now.htm"));
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// ControlBox is false, so the title bar shows no close button.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(textPdfPasswordCaption));
            btnOk = new Button();
            btnOpenPdf = new Button();
            textBoxPassword = new TextBox();
            lblPasswordLabel = new Label();
            lblEnterPassword = new Label();
            btnCancel = new Button();
            SuspendLayout();
            //
            //btnOk
            //
            btnOk.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnOk.Location = new Point(114, 88);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(84, 27);
            btnOk.TabIndex = 9;
            btnOk.Text = "Save";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            //
            //btnOpenPdf
            //
            btnOpenPdf.Location = new Point(199, 297);
            btnOpenPdf.Name = "btnOpenPdf";
            btnOpenPdf.Size = new Size(75, 23);
            btnOpenPdf.TabIndex = 10;
            btnOpenPdf.Text = "Open PDF";
            btnOpenPdf.UseVisualStyleBackColor = true;
            btnOpenPdf.Visible = false;
            btnOpenPdf.Click += new EventHandler(BtnOpenPdf_Click);
            //
            //textBoxPassword
            //
            textBoxPassword.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            textBoxPassword.Location = new Point(143, 46);
            textBoxPassword.Name = "textBoxPassword";
            textBoxPassword.Size = new Size(241, 20);
            textBoxPassword.TabIndex = 11;
            //
            //lblEnterPassword
            //
            lblEnterPassword.AutoSize = true;
            lblEnterPassword.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEnterPassword.Location = new Point(8, 47);
            lblEnterPassword.Name = "lblEnterPassword";
            lblEnterPassword.Size = new Size(115, 14);
            lblEnterPassword.TabIndex = 12;
            lblEnterPassword.Text = "Enter PDF Password:";
            //
            //lblPasswordLabel
            //
            lblPasswordLabel.AutoSize = true;
            lblPasswordLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblPasswordLabel.ForeColor = Color.DarkOrange;
            lblPasswordLabel.Location = new Point(96, 8);
            lblPasswordLabel.Name = "lblPasswordLabel";
            lblPasswordLabel.Size = new Size(227, 18);
            lblPasswordLabel.TabIndex = 13;
            lblPasswordLabel.Text = "PDF Reader Password Requried";
            //
            //btnCancel
            //
            btnCancel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnCancel.Location = new Point(208, 88);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(84, 27);
            btnCancel.TabIndex = 14;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            //
            //PasswordForm
            //
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.White;
            BackgroundImageLayout = ImageLayout.None;
            ClientSize = new Size(407, 120);
            ControlBox = false;
            Controls.Add(btnCancel);
            Controls.Add(textBoxPassword);
            Controls.Add(lblPasswordLabel);
            Controls.Add(lblEnterPassword);
            Controls.Add(btnOpenPdf);
            Controls.Add(btnOk);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PasswordForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Required Password";
            FormClosing += new FormClosingEventHandler(PasswordForm_FormClosing);
            Load += new EventHandler(PasswordForm_Load);
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
