namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
  partial class ScannerSettings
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
      this.components = new System.ComponentModel.Container();
      this._binding = new System.Windows.Forms.BindingSource(this.components);
      System.Windows.Forms.Button advOptionsBtn = new System.Windows.Forms.Button();
      this._optionList = new System.Windows.Forms.CheckedListBox();
      System.Windows.Forms.NumericUpDown res = new System.Windows.Forms.NumericUpDown();
      System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
      System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
      this.imgTypeCmbo = new System.Windows.Forms.ComboBox();
      System.Windows.Forms.BindingSource bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
      System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(res)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._binding)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
      this.SuspendLayout();
      // 
      // advOptionsBtn
      // 
      advOptionsBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      advOptionsBtn.Location = new System.Drawing.Point(317, 199);
      advOptionsBtn.Name = "advOptionsBtn";
      advOptionsBtn.Size = new System.Drawing.Size(100, 23);
      advOptionsBtn.TabIndex = 0;
      advOptionsBtn.Text = "Advanced...";
      advOptionsBtn.UseVisualStyleBackColor = true;
      advOptionsBtn.Click += new System.EventHandler(this.AdvOptionsBtnClick);
      // 
      // res
      // 
      res.DataBindings.Add(new System.Windows.Forms.Binding("Value", this._binding, "Resolution", true));
      res.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
      res.Location = new System.Drawing.Point(89, 3);
      res.Maximum = new decimal(new int[] {
            1200,
            0,
            0,
            0});
      res.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
      res.Name = "res";
      res.Size = new System.Drawing.Size(54, 20);
      res.TabIndex = 1;
      res.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
      // 
      // _binding
      // 
      this._binding.DataSource = typeof(PelvaVio.Client.Scanner.Interfaces.IScanOptions);
      // 
      // label1
      // 
      label1.AutoSize = true;
      label1.Location = new System.Drawing.Point(3, 5);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(60, 13);
      label1.TabIndex = 2;
      label1.Text = "Resolution:";
      // 
      // label2
      // 
      label2.AutoSize = true;
      label2.Location = new System.Drawing.Point(149, 5);
      label2.Name = "label2";
      label2.Size = new System.Drawing.Size(21, 13);
      label2.TabIndex = 3;
      label2.Text = "dpi";
      // 
      // label3
      // 
      label3.AutoSize = true;
      label3.Location = new System.Drawing.Point(3, 32);
      label3.Name = "label3";
      label3.Size = new System.Drawing.Size(66, 13);
      label3.TabIndex = 4;
      label3.Text = "Image Type:";
      // 
      // imgTypeCmbo
      // 
      this.imgTypeCmbo.DataSource = bindingSource1;
      this.imgTypeCmbo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.imgTypeCmbo.FormattingEnabled = true;
      this.imgTypeCmbo.Location = new System.Drawing.Point(89, 29);
      this.imgTypeCmbo.Name = "imgTypeCmbo";
      this.imgTypeCmbo.Size = new System.Drawing.Size(149, 21);
      this.imgTypeCmbo.TabIndex = 5;
      // 
      // bindingSource1
      // 
      bindingSource1.DataMember = "PixelTypeTypes";
      bindingSource1.DataSource = this._binding;
      // 
      // label4
      // 
      label4.AutoSize = true;
      label4.Location = new System.Drawing.Point(3, 59);
      label4.Name = "label4";
      label4.Size = new System.Drawing.Size(46, 13);
      label4.TabIndex = 7;
      label4.Text = "Options:";
      // 
      // _optionList
      // 
      this._optionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this._optionList.FormattingEnabled = true;
      this._optionList.Location = new System.Drawing.Point(89, 57);
      this._optionList.Name = "_optionList";
      this._optionList.ScrollAlwaysVisible = true;
      this._optionList.Size = new System.Drawing.Size(328, 139);
      this._optionList.TabIndex = 6;
      // 
      // ScannerSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(label4);
      this.Controls.Add(this._optionList);
      this.Controls.Add(this.imgTypeCmbo);
      this.Controls.Add(label3);
      this.Controls.Add(label2);
      this.Controls.Add(label1);
      this.Controls.Add(res);
      this.Controls.Add(advOptionsBtn);
      this.Name = "ScannerSettings";
      this.Size = new System.Drawing.Size(422, 225);
      ((System.ComponentModel.ISupportInitialize)(res)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._binding)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.BindingSource _binding;
    private System.Windows.Forms.CheckedListBox _optionList;
    private System.Windows.Forms.ComboBox imgTypeCmbo;

  }
}
