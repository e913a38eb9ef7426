using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.Misc.UI.Panels
{
    partial class PluginExtensions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            EnableLacerte = new CheckBox();
            EnableProSeries = new CheckBox();
            SuspendLayout();
            // 
            // EnableLacerte
            // 
            EnableLacerte.AutoSize = true;
            EnableLacerte.Location = new Point(13, 13);
            EnableLacerte.Name = "EnableLacerte";
            EnableLacerte.Size = new Size(269, 17);
            EnableLacerte.TabIndex = 0;
            EnableLacerte.Text = "Allow BelnoRen to integrate with Intuit &Lacerte Tax";
            EnableLacerte.UseVisualStyleBackColor = true;
            // 
            // EnableProSeries
            // 
            EnableProSeries.AutoSize = true;
            EnableProSeries.Location = new Point(13, 36);
            EnableProSeries.Name = "EnableProSeries";
            EnableProSeries.Size = new Size(257, 17);
            EnableProSeries.TabIndex = 0;
            EnableProSeries.Text = "Allow BelnoRen to integrate with Intuit &ProSeries";
            EnableProSeries.UseVisualStyleBackColor = true;
            // 
            // PluginExtensions
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);

            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(EnableProSeries);
            Controls.Add(EnableLacerte);
            Name = "PluginExtensions";
            Size = new Size(426, 66);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        public CheckBox EnableLacerte;

        public CheckBox EnableProSeries;
    }
}
