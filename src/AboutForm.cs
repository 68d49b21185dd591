/*
 * Dialog whose window caption and update label both show Settings.Title; its controls come from
 * InitializeComponent, and Dispose releases the components container before the base form is
 * disposed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed partial class AboutForm : Form
{
    #region Private Members

    IContainer components;
    Panel panel1;
    Button btClose;
    GroupBox groupBox1;

    Button btOpenDir;
    Button btDiff;
    LinkLabel linkRelease;

    Label labelCompany;
    GroupBox groupBoxUpgrade;
    ReadOnlyRichTextBox advancedLogsView;
    Label labelUpdate;
    #endregion

    #region Constructors

    internal AboutForm()
    {
        InitializeComponent();

        // Both texts are read once, when the form is built, so a later change to Settings.Title
        // does not show on an open dialog.
        this.Text       =
        labelUpdate.Text =  Settings.Title();

    }
    #endregion

    #region Protected Methods

    protected override void Dispose(Boolean disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion
}
