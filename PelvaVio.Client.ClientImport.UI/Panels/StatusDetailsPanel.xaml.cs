/*
 * Shows the clients of an import run in a read-only grid with status, client id and name columns.
 * Its handlers follow an import: start clears everything, each discovered client appends a row and
 * is indexed by ClientId, and each status report updates the indexed ClientDisplay in place. The
 * grid is bound through a BindingSource to a plain list, which raises no change notifications, so
 * every handler calls ResetBindings to make the grid reread the list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PelvaVio.Client.ClientImport.UI.Implementation;

namespace PelvaVio.Client.ClientImport.UI.Panels
{
    public class StatusDetailsPanel : UserControl
    {
        /// <summary>
        /// Keyed by ClientId, with a null id stored as the empty string. A repeated id replaces the
        /// map entry while the list keeps both rows, so later status updates reach only the newest
        /// of them.
        /// </summary>
        private readonly Dictionary<string, ClientDisplay> _clientMap = new Dictionary<string, ClientDisplay>(StringComparer.Ordinal);
        private readonly BindingSource _bindingSource;
        private readonly List<ClientDisplay> _dataSource = new List<ClientDisplay>(); 
        private DataGridView statusDetails;
        private System.ComponentModel.IContainer components = null;

        public StatusDetailsPanel()
        {
            InitializeComponent();

            statusDetails.AutoGenerateColumns = false;
            statusDetails.RowHeadersVisible = false;
            statusDetails.StandardTab = true;
            statusDetails.ColumnHeadersBorderStyle = ProperColumnHeadersBorderStyle;
            
            statusDetails.Columns.Add(new DataGridViewTextBoxColumn
            {
                Width = 100,
                Name = Resources.StatusColumn,
                HeaderText = Resources.StatusHeader,
                DataPropertyName = Resources.StatusColumn
            });
            statusDetails.Columns.Add(new DataGridViewTextBoxColumn
            {
                Width = 150,
                Name = Resources.ClientIdColumn,
                HeaderText = Resources.ClientIdHeader,
                DataPropertyName = Resources.ClientIdColumn
            });
            statusDetails.Columns.Add(new DataGridViewTextBoxColumn
            {
                Width = 300,
                Name = Resources.NameColumn,
                HeaderText = Resources.NameHeader,
                DataPropertyName = Resources.NameColumn
            });
            
            _bindingSource = new BindingSource{DataSource = _dataSource};
            statusDetails.DataSource = _bindingSource;
            _bindingSource.ResetBindings(false);
        }

        private static DataGridViewHeaderBorderStyle ProperColumnHeadersBorderStyle
        {
            // Returns None when the system message box font is Segoe UI, and Raised for any other
            // font.
            get { return System.Drawing.SystemFonts.MessageBoxFont.Name == "Segoe UI" ? DataGridViewHeaderBorderStyle.None : DataGridViewHeaderBorderStyle.Raised;}
        }

        public void OnStartImport(object sender, EventArgs e)
        {
            _clientMap.Clear();
            _dataSource.Clear();
            _bindingSource.ResetBindings(false);
        }

        public void OnEndImport(object sender, EventArgs e)
        {
        }

        public void OnDiscoverClient(object sender, ClientEventArgs e)
        {
            _dataSource.Add(e.Client);
            _clientMap[e.Client.ClientId ?? String.Empty] = e.Client;
            _bindingSource.ResetBindings(false);
        }

        public void OnStatusClient(object sender, ClientStatusEventArgs e)
        { 
            ClientDisplay client;
            // A null event, client or id, or an id that was never discovered, changes nothing but
            // still refreshes the grid. The stored ClientDisplay is the object updated, not the
            // one carried by the event.
            if (e != null && e.Client != null && e.Client.ClientId != null && _clientMap.TryGetValue(e.Client.ClientId, out client))
            {
                client.Status = e.Status;
                client.Details = e.Details;
            }
            _bindingSource.ResetBindings(false);
            // Forces an immediate repaint, so the new status shows without waiting for the message
            // loop.
            Update();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            statusDetails = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)statusDetails).BeginInit();
            SuspendLayout();
            statusDetails.AllowUserToAddRows = false;
            statusDetails.AllowUserToDeleteRows = false;
            statusDetails.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            statusDetails.Dock = DockStyle.Fill;
            statusDetails.Location = new System.Drawing.Point(0, 0);
            statusDetails.Name = "statusDetails";
            statusDetails.ReadOnly = true;
            statusDetails.Size = new System.Drawing.Size(499, 107);
            statusDetails.TabIndex = 10;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(statusDetails);
            Name = "StatusDetailsPanel";
            Size = new System.Drawing.Size(499, 107);
            ((System.ComponentModel.ISupportInitialize)statusDetails).EndInit();
            ResumeLayout(false);
        }
    }
}
