/*
 * Shows a question dialog with a message, OK and Cancel buttons and an optional check box, and
 * sizes the form to fit its texts. Callers set the message, the check box text and whether the
 * check box shows before the form loads. The Load handler then applies the check box choice by
 * growing or shrinking the form once. OK and Cancel set DialogResult and close, and callers read
 * the check box through the public optionCheckBox field.
 */
using System;
using System.Runtime;using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class MessageDialog2 : System.Windows.Forms.Form
{
  internal int ResultValue;
 
   
   /// <summary>
   /// The requested check box visibility. SetShowCheckBox only records it, so it takes effect only
   /// if set before Load runs.
   /// </summary>
   private bool showCheckBox =true;
   // The check box's own state, shown as the designer lays it out: until the form is shown, its
   // Visible reads false whatever this is.
   private bool checkBoxShown =true;
   private System.ComponentModel.Container components = null;
   private System.Windows.Forms.Label messageText;
   private System.Windows.Forms.Button cancelButton;
      private System.Windows.Forms.Button okButton;
      private System.Windows.Forms.PictureBox infoImage;

      public System.Windows.Forms.CheckBox optionCheckBox;
 /// <summary>
 /// A null title uses Application.ProductName. The question icon set here is replaced by
 /// Settings.AppIcon when the form loads.
 /// </summary>
 internal  MessageDialog2( String title=null)
   {
      
      InitializeComponent();
      infoImage.Image = SystemIcons.Question.ToBitmap();
      
      this.Icon       = SystemIcons.Question;
      this.ShowIcon   = true;
      if(title == null)
         this.Text = System.Windows.Forms.Application.ProductName;
      else
         this.Text = title;
   }
 
           
   private void okButton_Click(object sender, EventArgs e)
   {
      this.DialogResult = DialogResult.OK;
      
      Close();

   }
 
   private void cancelButton_Click(object sender, EventArgs e)
   {
      this.DialogResult    = DialogResult.Cancel;
      
      Close();

   }
 
  
   private void FormAlert_Load(object sender, EventArgs e)
   {
      this.BringToFront();
      Icon = Settings.AppIcon();
      optionCheckBox.Text = ResourceStrings.LookupString(1186686342);
     // The form is resized only when the request differs from the current state, so the check
     // box's height is added or removed just once. For example, hiding it at its designer height
     // of 17 takes 17 pixels off the form.
     if(showCheckBox != checkBoxShown)
      {
         if(showCheckBox)
         {
            this.Height += optionCheckBox.Height;
         }
         else
         {
            this.Height -= optionCheckBox.Height;
         }
         optionCheckBox.Visible = showCheckBox;
         checkBoxShown = showCheckBox;
      }
   }
      
   internal string GetMessage()
   {
      return messageText.Text;
   }
   /// <summary>
   /// The label auto-sizes, so after the text changes the form grows or shrinks by the label's
   /// change in height. Width only grows: with a form 336 wide and the label at 77, the room is
   /// 259, so a 300-wide label adds 41 plus the 10-pixel right padding, giving 387.
   /// </summary>
   internal void SetMessage(string value)
   {
         int tmpHeight      = messageText.Height;
         int tmpLeft        = this.Width - messageText.Left;
         
         messageText.Text   = value;
     
         this.Height        = this.Height + (messageText.Height - tmpHeight);
         if (messageText.Width > tmpLeft)
         {
            this.Width = this.Width + ((messageText.Width - tmpLeft)+this.Padding.Right);    
         }
   }
   internal bool GetShowCheckBox()
   {
      return showCheckBox;
   }
   internal void SetShowCheckBox(bool value)
   {
      this.showCheckBox = value;
   }

  /// <summary>
  /// Widens the form the same way SetMessage does when the new text no longer fits, and leaves the
  /// height as it is.
  /// </summary>
  internal void SetCheckBoxText(string value)
   {
        
         int tmpLeft       = this.Width - optionCheckBox.Left;
         
         optionCheckBox.Text   = value;
      
         if (optionCheckBox.Width > tmpLeft)
         {
            this.Width = this.Width + ((optionCheckBox.Width - tmpLeft)+this.Padding.Right);    
         }
   }

       
   private void FormAlert_Shown(object sender, EventArgs e)
   {
           }
      
   protected override void Dispose( bool disposing )
   {
      if( disposing )
      {
         if (components != null) 
         {
            components.Dispose();
         }
      }
      base.Dispose( disposing );
   }

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageDialog2));
          this.messageText = new System.Windows.Forms.Label();
          this.cancelButton = new System.Windows.Forms.Button();
          this.okButton = new System.Windows.Forms.Button();
          this.optionCheckBox = new System.Windows.Forms.CheckBox();
          this.infoImage = new System.Windows.Forms.PictureBox();
          ((System.ComponentModel.ISupportInitialize)(this.infoImage)).BeginInit();
          this.SuspendLayout();
          // 
          // messageText
          // 
          this.messageText.AutoSize = true;
          this.messageText.Location = new System.Drawing.Point(77, 13);
          this.messageText.Name = ResourceStrings.LookupString(1186686410);
          this.messageText.Size = new System.Drawing.Size(197, 26);
          this.messageText.TabIndex = 0;
          this.messageText.Text = ResourceStrings.LookupString(1186686404);
          // 
          // cancelButton
          // 
          this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.cancelButton.Location = new System.Drawing.Point(161, 71);
          this.cancelButton.Name =ResourceStrings.LookupString(1186686373);
          this.cancelButton.Size = new System.Drawing.Size(75, 23);
          this.cancelButton.TabIndex = 1;
          this.cancelButton.Text = ResourceStrings.LookupString(1186685607);
          this.cancelButton.UseVisualStyleBackColor = true;
          this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
          // 
          // okButton
          // 
          this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
          this.okButton.Location = new System.Drawing.Point(80, 71);
          this.okButton.Name = ResourceStrings.LookupString(1186685597);
          this.okButton.Size = new System.Drawing.Size(75, 23);
          this.okButton.TabIndex = 2;
          this.okButton.Text = ResourceStrings.LookupString(1186685577);
          this.okButton.UseVisualStyleBackColor = true;
          this.okButton.Click += new System.EventHandler(this.okButton_Click);
          // 
          // optionCheckBox
          // 
          this.optionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
          this.optionCheckBox.AutoSize = true;
          this.optionCheckBox.Location = new System.Drawing.Point(80, 48);
          this.optionCheckBox.Name = ResourceStrings.LookupString(1186685575);
          this.optionCheckBox.Size = new System.Drawing.Size(236, 17);
          this.optionCheckBox.TabIndex = 4;
          this.optionCheckBox.Text = ResourceStrings.LookupString(1186685687);
          this.optionCheckBox.UseVisualStyleBackColor = true;
          // 
          // infoImage
          // 
          this.infoImage.Image = ((System.Drawing.Image)(resources.GetObject(ResourceStrings.LookupString(1186685496))));
          this.infoImage.Location = new System.Drawing.Point(16, 13);
          this.infoImage.Name = ResourceStrings.LookupString(1186685472);
          this.infoImage.Size = new System.Drawing.Size(50, 50);
          this.infoImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
          this.infoImage.TabIndex = 5;
          this.infoImage.TabStop = false;
          // 
          // MessageDialog2
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font; 
          this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.BackColor = System.Drawing.SystemColors.Control;
          this.ClientSize = new System.Drawing.Size(320, 109);
          this.Controls.Add(this.infoImage);
          this.Controls.Add(this.optionCheckBox);
          this.Controls.Add(this.okButton);
          this.Controls.Add(this.cancelButton);
          this.Controls.Add(this.messageText);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = ResourceStrings.LookupString(1186685462);
          this.Padding = new System.Windows.Forms.Padding(10);
          this.ShowIcon = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = ResourceStrings.LookupString(1186685567);
          this.Load += new System.EventHandler(this.FormAlert_Load);
          this.Shown += new System.EventHandler(this.FormAlert_Shown);
          ((System.ComponentModel.ISupportInitialize)(this.infoImage)).EndInit();
          this.ResumeLayout(false);
          this.PerformLayout();

   }
   #endregion
}
