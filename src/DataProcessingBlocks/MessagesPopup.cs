/*
 * Shows one shared warning popup with a message, a Skip button and a Cancel button. getInstance
 * hands out the shared form, SetDialogBox fills in its text, and a click sets the dialog result
 * and closes the form. Disposing the form clears the shared reference so that the next getInstance
 * builds a new form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Web;


#region MessagesPopup
namespace DataProcessingBlocks
{
    public class MessagesPopup : Form
    {
        /// <summary>
        /// The shared instance; it is null until the first getInstance call and becomes null again
        /// once the form is disposed.
        /// </summary>
        private static MessagesPopup m_Mess = null;

        public static MessagesPopup getInstance()
        {
            if (m_Mess == null)
            {
                m_Mess = new MessagesPopup();
            }
            return m_Mess;
        }

        public MessagesPopup()
        {
            InitializeComponent();
            errorImage.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
        }

        public void SetDialogBox(string message, MessageBoxIcon icon)
        {
            growLabelMessags.Text = message;
            errorImage.Image = System.Drawing.SystemIcons.Warning.ToBitmap();
        }

        /// <summary>
        /// If the form was shown with ShowDialog, the caller gets Ignore back as the result; Close
        /// ends the modal loop.
        /// </summary>
        void buttonSkip_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Ignore;
            this.Close();
        }

        /// <summary>
        /// If the form was shown with ShowDialog, the caller gets Cancel back as the result.
        /// </summary>
        void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Clearing the shared reference stops getInstance from returning a disposed form.
            m_Mess = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Message Popup Initialization
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataProcessingBlocks.MessagesPopup));
            this.errorImage = new System.Windows.Forms.PictureBox();
            this.growLabelMessags = new DataProcessingBlocks.GrowLabel();
            this.buttonSkip = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.errorImage)).BeginInit();
            this.SuspendLayout();
            // 
            // errorImage
            // 
            this.errorImage.Location = new System.Drawing.Point(12, 13);
            this.errorImage.Name = "errorImage";
            this.errorImage.Size = new System.Drawing.Size(38, 29);
            this.errorImage.TabIndex = 0;
            this.errorImage.TabStop = false;
            // 
            // growLabelMessags
            // 
            this.growLabelMessags.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.growLabelMessags.Location = new System.Drawing.Point(61, 18);
            this.growLabelMessags.Name = "growLabelMessags";
            this.growLabelMessags.Size = new System.Drawing.Size(306, 13);
            this.growLabelMessags.TabIndex = 1;
            this.growLabelMessags.Text = "Message";
            // 
            // buttonSkip
            // 
            this.buttonSkip.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSkip.Location = new System.Drawing.Point(86, 85);
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Size = new System.Drawing.Size(87, 23);
            this.buttonSkip.TabIndex = 3;
            this.buttonSkip.Text = "Skip";
            this.buttonSkip.UseVisualStyleBackColor = true;
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.Location = new System.Drawing.Point(193, 85);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(87, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // MessagesPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(370, 122);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.growLabelMessags);
            this.Controls.Add(this.errorImage);
            this.Font = new System.Drawing.Font("Verdana", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessagesPopup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Weltevia Axis";
            ((System.ComponentModel.ISupportInitialize)(this.errorImage)).EndInit();
            this.ResumeLayout(false);

        }

        #region Class Variables

        private System.ComponentModel.IContainer components;
        private PictureBox errorImage;
        private GrowLabel growLabelMessags;
        public Button buttonSkip;
        public Button buttonCancel;
        #endregion
    }
}
#endregion
