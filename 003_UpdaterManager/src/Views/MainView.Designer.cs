namespace Updater.Manager.Views
{
	partial class MainView
	{
		private System.Windows.Forms.Label IpCaption;
		public System.Windows.Forms.TextBox IpEdit;
		private System.Windows.Forms.Button AddIpButton;
		private System.Windows.Forms.Button NextIpButton;
		private System.Windows.Forms.Label RangeCaption;
		public System.Windows.Forms.TextBox RangeFromEdit;
		private System.Windows.Forms.Label RangeToCaption;
		public System.Windows.Forms.TextBox RangeToEdit;
		private System.Windows.Forms.Button AddRangeButton;
		private System.Windows.Forms.Button ImportButton;
		private System.Windows.Forms.Label PasswordCaption;
		public System.Windows.Forms.ComboBox PasswordCombo;
		public System.Windows.Forms.Button UpdateAliasButton;
		public System.Windows.Forms.Button DeleteIpButton;
		private System.Windows.Forms.Button DeleteNonUpdateableButton;
		private System.Windows.Forms.RadioButton NormalModeRadio;
		private System.Windows.Forms.RadioButton ImportModeRadio;
		private System.Windows.Forms.Button NewButton;
		private System.Windows.Forms.Button LoadButton;
		public System.Windows.Forms.Button SaveButton;
		private System.Windows.Forms.Button SaveAsButton;
		private System.Windows.Forms.Button OptionsButton;
		public System.Windows.Forms.Button SelectUpdateButton;
		private System.Windows.Forms.Button ComponentVersionsButton;
		public System.Windows.Forms.Button CheckPlayersButton;
		public System.Windows.Forms.Button UpdateButton;
		public System.Windows.Forms.Button ExportToPandoranButton;
		private System.Windows.Forms.Label UpdateIdCaption;
		public System.Windows.Forms.Label UpdateIdLabel;
		private System.Windows.Forms.Label TypeCaption;
		public System.Windows.Forms.Label TypeLabel;
		private System.Windows.Forms.Label TargetCaption;
		public System.Windows.Forms.Label TargetLabel;
		private System.Windows.Forms.Label DescriptionCaption;
		public System.Windows.Forms.Label DescriptionLabel;
		private System.Windows.Forms.Label CurrentIpListCaption;
		public System.Windows.Forms.Label CurrentIpListLabel;
		private System.Windows.Forms.Label BuildNumberLabel;
		private System.Windows.Forms.Label SelectedFilterCaption;
		private System.Windows.Forms.Label IpAddressFilterCaption;
		private System.Windows.Forms.Label StoreNameFilterCaption;
		private System.Windows.Forms.Label PlayerTypeFilterCaption;
		private System.Windows.Forms.Label PackageIdFilterCaption;
		private System.Windows.Forms.CheckBox FilterCheckBox;
		public System.Windows.Forms.ComboBox SelectedFilterCombo;
		public System.Windows.Forms.ComboBox IpAddressFilterCombo;
		public System.Windows.Forms.ComboBox StoreNameFilterCombo;
		public System.Windows.Forms.ComboBox PlayerTypeFilterCombo;
		public System.Windows.Forms.ComboBox PackageIdFilterCombo;
		public System.Windows.Forms.ListView IpList;
		public System.Windows.Forms.ColumnHeader CheckColumn;
		public System.Windows.Forms.ColumnHeader IpAddressColumn;
		public System.Windows.Forms.ColumnHeader PasswordColumn;
		public System.Windows.Forms.ColumnHeader PingStatusColumn;
		public System.Windows.Forms.ColumnHeader PackageIdColumn;
		public System.Windows.Forms.ColumnHeader UpdateStatusColumn;
		public System.Windows.Forms.ColumnHeader LogColumn;
		public System.Windows.Forms.ColumnHeader DescriptionColumn;
		public System.Windows.Forms.ColumnHeader StoreNameColumn;
		public System.Windows.Forms.ColumnHeader PlayerTypeColumn;
		public System.Windows.Forms.ColumnHeader NotesColumn;
		private System.Windows.Forms.ContextMenuStrip IpListMenu;
		private System.Windows.Forms.Panel TopPanel;

		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.IpCaption = new System.Windows.Forms.Label();
			this.IpEdit = new System.Windows.Forms.TextBox();
			this.AddIpButton = new System.Windows.Forms.Button();
			this.NextIpButton = new System.Windows.Forms.Button();
			this.RangeCaption = new System.Windows.Forms.Label();
			this.RangeFromEdit = new System.Windows.Forms.TextBox();
			this.RangeToCaption = new System.Windows.Forms.Label();
			this.RangeToEdit = new System.Windows.Forms.TextBox();
			this.AddRangeButton = new System.Windows.Forms.Button();
			this.ImportButton = new System.Windows.Forms.Button();
			this.PasswordCaption = new System.Windows.Forms.Label();
			this.PasswordCombo = new System.Windows.Forms.ComboBox();
			this.UpdateAliasButton = new System.Windows.Forms.Button();
			this.DeleteIpButton = new System.Windows.Forms.Button();
			this.DeleteNonUpdateableButton = new System.Windows.Forms.Button();
			this.NormalModeRadio = new System.Windows.Forms.RadioButton();
			this.ImportModeRadio = new System.Windows.Forms.RadioButton();
			this.NewButton = new System.Windows.Forms.Button();
			this.LoadButton = new System.Windows.Forms.Button();
			this.SaveButton = new System.Windows.Forms.Button();
			this.SaveAsButton = new System.Windows.Forms.Button();
			this.OptionsButton = new System.Windows.Forms.Button();
			this.SelectUpdateButton = new System.Windows.Forms.Button();
			this.ComponentVersionsButton = new System.Windows.Forms.Button();
			this.CheckPlayersButton = new System.Windows.Forms.Button();
			this.UpdateButton = new System.Windows.Forms.Button();
			this.ExportToPandoranButton = new System.Windows.Forms.Button();
			this.UpdateIdCaption = new System.Windows.Forms.Label();
			this.UpdateIdLabel = new System.Windows.Forms.Label();
			this.TypeCaption = new System.Windows.Forms.Label();
			this.TypeLabel = new System.Windows.Forms.Label();
			this.TargetCaption = new System.Windows.Forms.Label();
			this.TargetLabel = new System.Windows.Forms.Label();
			this.DescriptionCaption = new System.Windows.Forms.Label();
			this.DescriptionLabel = new System.Windows.Forms.Label();
			this.CurrentIpListCaption = new System.Windows.Forms.Label();
			this.CurrentIpListLabel = new System.Windows.Forms.Label();
			this.BuildNumberLabel = new System.Windows.Forms.Label();
			this.SelectedFilterCaption = new System.Windows.Forms.Label();
			this.IpAddressFilterCaption = new System.Windows.Forms.Label();
			this.StoreNameFilterCaption = new System.Windows.Forms.Label();
			this.PlayerTypeFilterCaption = new System.Windows.Forms.Label();
			this.PackageIdFilterCaption = new System.Windows.Forms.Label();
			this.FilterCheckBox = new System.Windows.Forms.CheckBox();
			this.SelectedFilterCombo = new System.Windows.Forms.ComboBox();
			this.IpAddressFilterCombo = new System.Windows.Forms.ComboBox();
			this.StoreNameFilterCombo = new System.Windows.Forms.ComboBox();
			this.PlayerTypeFilterCombo = new System.Windows.Forms.ComboBox();
			this.PackageIdFilterCombo = new System.Windows.Forms.ComboBox();
			this.IpList = new System.Windows.Forms.ListView();
			this.CheckColumn = new System.Windows.Forms.ColumnHeader();
			this.IpAddressColumn = new System.Windows.Forms.ColumnHeader();
			this.PasswordColumn = new System.Windows.Forms.ColumnHeader();
			this.PingStatusColumn = new System.Windows.Forms.ColumnHeader();
			this.PackageIdColumn = new System.Windows.Forms.ColumnHeader();
			this.UpdateStatusColumn = new System.Windows.Forms.ColumnHeader();
			this.LogColumn = new System.Windows.Forms.ColumnHeader();
			this.DescriptionColumn = new System.Windows.Forms.ColumnHeader();
			this.StoreNameColumn = new System.Windows.Forms.ColumnHeader();
			this.PlayerTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.NotesColumn = new System.Windows.Forms.ColumnHeader();
			this.IpListMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.TopPanel = new System.Windows.Forms.Panel();
			this.TopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// IpCaption
			// 
			this.IpCaption.Location = new System.Drawing.Point(8, 12);
			this.IpCaption.Name = "IpCaption";
			this.IpCaption.Size = new System.Drawing.Size(70, 20);
			this.IpCaption.Text = "IP Address";
			this.TopPanel.Controls.Add(this.IpCaption);
			// 
			// IpEdit
			// 
			this.IpEdit.Location = new System.Drawing.Point(80, 10);
			this.IpEdit.Name = "IpEdit";
			this.IpEdit.Size = new System.Drawing.Size(110, 20);
			this.IpEdit.TabIndex = 0;
			this.IpEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.IpEditKeyPress);
			this.TopPanel.Controls.Add(this.IpEdit);
			// 
			// AddIpButton
			// 
			this.AddIpButton.Location = new System.Drawing.Point(194, 9);
			this.AddIpButton.Name = "AddIpButton";
			this.AddIpButton.Size = new System.Drawing.Size(50, 23);
			this.AddIpButton.TabIndex = 1;
			this.AddIpButton.Text = "Add";
			this.AddIpButton.UseVisualStyleBackColor = true;
			this.AddIpButton.Click += new System.EventHandler(this.AddIpButtonClick);
			this.TopPanel.Controls.Add(this.AddIpButton);
			// 
			// NextIpButton
			// 
			this.NextIpButton.Location = new System.Drawing.Point(248, 9);
			this.NextIpButton.Name = "NextIpButton";
			this.NextIpButton.Size = new System.Drawing.Size(50, 23);
			this.NextIpButton.TabIndex = 2;
			this.NextIpButton.Text = "Next";
			this.NextIpButton.UseVisualStyleBackColor = true;
			this.NextIpButton.Click += new System.EventHandler(this.NextIpButtonClick);
			this.TopPanel.Controls.Add(this.NextIpButton);
			// 
			// RangeCaption
			// 
			this.RangeCaption.Location = new System.Drawing.Point(312, 12);
			this.RangeCaption.Name = "RangeCaption";
			this.RangeCaption.Size = new System.Drawing.Size(45, 20);
			this.RangeCaption.Text = "Range";
			this.TopPanel.Controls.Add(this.RangeCaption);
			// 
			// RangeFromEdit
			// 
			this.RangeFromEdit.Location = new System.Drawing.Point(358, 10);
			this.RangeFromEdit.Name = "RangeFromEdit";
			this.RangeFromEdit.Size = new System.Drawing.Size(110, 20);
			this.RangeFromEdit.TabIndex = 3;
			this.TopPanel.Controls.Add(this.RangeFromEdit);
			// 
			// RangeToCaption
			// 
			this.RangeToCaption.Location = new System.Drawing.Point(472, 12);
			this.RangeToCaption.Name = "RangeToCaption";
			this.RangeToCaption.Size = new System.Drawing.Size(20, 20);
			this.RangeToCaption.Text = "to";
			this.TopPanel.Controls.Add(this.RangeToCaption);
			// 
			// RangeToEdit
			// 
			this.RangeToEdit.Location = new System.Drawing.Point(494, 10);
			this.RangeToEdit.Name = "RangeToEdit";
			this.RangeToEdit.Size = new System.Drawing.Size(110, 20);
			this.RangeToEdit.TabIndex = 4;
			this.TopPanel.Controls.Add(this.RangeToEdit);
			// 
			// AddRangeButton
			// 
			this.AddRangeButton.Location = new System.Drawing.Point(608, 9);
			this.AddRangeButton.Name = "AddRangeButton";
			this.AddRangeButton.Size = new System.Drawing.Size(80, 23);
			this.AddRangeButton.TabIndex = 5;
			this.AddRangeButton.Text = "Add Range";
			this.AddRangeButton.UseVisualStyleBackColor = true;
			this.AddRangeButton.Click += new System.EventHandler(this.AddRangeButtonClick);
			this.TopPanel.Controls.Add(this.AddRangeButton);
			// 
			// ImportButton
			// 
			this.ImportButton.Location = new System.Drawing.Point(700, 9);
			this.ImportButton.Name = "ImportButton";
			this.ImportButton.Size = new System.Drawing.Size(80, 23);
			this.ImportButton.TabIndex = 6;
			this.ImportButton.Text = "Import";
			this.ImportButton.UseVisualStyleBackColor = true;
			this.ImportButton.Click += new System.EventHandler(this.ImportButtonClick);
			this.TopPanel.Controls.Add(this.ImportButton);
			// 
			// PasswordCaption
			// 
			this.PasswordCaption.Location = new System.Drawing.Point(8, 42);
			this.PasswordCaption.Name = "PasswordCaption";
			this.PasswordCaption.Size = new System.Drawing.Size(70, 20);
			this.PasswordCaption.Text = "Password";
			this.TopPanel.Controls.Add(this.PasswordCaption);
			// 
			// PasswordCombo
			// 
			this.PasswordCombo.Location = new System.Drawing.Point(80, 40);
			this.PasswordCombo.Name = "PasswordCombo";
			this.PasswordCombo.Size = new System.Drawing.Size(110, 20);
			this.PasswordCombo.TabIndex = 7;
			this.PasswordCombo.SelectedIndexChanged += new System.EventHandler(this.PasswordComboSelectedIndexChanged);
			this.TopPanel.Controls.Add(this.PasswordCombo);
			// 
			// UpdateAliasButton
			// 
			this.UpdateAliasButton.Enabled = false;
			this.UpdateAliasButton.Location = new System.Drawing.Point(194, 39);
			this.UpdateAliasButton.Name = "UpdateAliasButton";
			this.UpdateAliasButton.Size = new System.Drawing.Size(104, 23);
			this.UpdateAliasButton.TabIndex = 8;
			this.UpdateAliasButton.Text = "Update Alias";
			this.UpdateAliasButton.UseVisualStyleBackColor = true;
			this.UpdateAliasButton.Click += new System.EventHandler(this.UpdateAliasButtonClick);
			this.TopPanel.Controls.Add(this.UpdateAliasButton);
			// 
			// DeleteIpButton
			// 
			this.DeleteIpButton.Enabled = false;
			this.DeleteIpButton.Location = new System.Drawing.Point(312, 39);
			this.DeleteIpButton.Name = "DeleteIpButton";
			this.DeleteIpButton.Size = new System.Drawing.Size(140, 23);
			this.DeleteIpButton.TabIndex = 9;
			this.DeleteIpButton.Text = "Delete IP Address";
			this.DeleteIpButton.UseVisualStyleBackColor = true;
			this.DeleteIpButton.Click += new System.EventHandler(this.DeleteIpButtonClick);
			this.TopPanel.Controls.Add(this.DeleteIpButton);
			// 
			// DeleteNonUpdateableButton
			// 
			this.DeleteNonUpdateableButton.Location = new System.Drawing.Point(456, 39);
			this.DeleteNonUpdateableButton.Name = "DeleteNonUpdateableButton";
			this.DeleteNonUpdateableButton.Size = new System.Drawing.Size(150, 23);
			this.DeleteNonUpdateableButton.TabIndex = 10;
			this.DeleteNonUpdateableButton.Text = "Delete Non-updateable";
			this.DeleteNonUpdateableButton.UseVisualStyleBackColor = true;
			this.DeleteNonUpdateableButton.Click += new System.EventHandler(this.DeleteNonUpdateableButtonClick);
			this.TopPanel.Controls.Add(this.DeleteNonUpdateableButton);
			// 
			// NormalModeRadio
			// 
			this.NormalModeRadio.Checked = true;
			this.NormalModeRadio.Location = new System.Drawing.Point(620, 40);
			this.NormalModeRadio.Name = "NormalModeRadio";
			this.NormalModeRadio.Size = new System.Drawing.Size(70, 20);
			this.NormalModeRadio.TabIndex = 11;
			this.NormalModeRadio.Text = "Normal";
			this.NormalModeRadio.CheckedChanged += new System.EventHandler(this.NormalModeRadioCheckedChanged);
			this.TopPanel.Controls.Add(this.NormalModeRadio);
			// 
			// ImportModeRadio
			// 
			this.ImportModeRadio.Location = new System.Drawing.Point(690, 40);
			this.ImportModeRadio.Name = "ImportModeRadio";
			this.ImportModeRadio.Size = new System.Drawing.Size(70, 20);
			this.ImportModeRadio.TabIndex = 12;
			this.ImportModeRadio.Text = "Import";
			this.ImportModeRadio.CheckedChanged += new System.EventHandler(this.ImportModeRadioCheckedChanged);
			this.TopPanel.Controls.Add(this.ImportModeRadio);
			// 
			// NewButton
			// 
			this.NewButton.Location = new System.Drawing.Point(8, 69);
			this.NewButton.Name = "NewButton";
			this.NewButton.Size = new System.Drawing.Size(60, 23);
			this.NewButton.TabIndex = 13;
			this.NewButton.Text = "New";
			this.NewButton.UseVisualStyleBackColor = true;
			this.NewButton.Click += new System.EventHandler(this.NewButtonClick);
			this.TopPanel.Controls.Add(this.NewButton);
			// 
			// LoadButton
			// 
			this.LoadButton.Location = new System.Drawing.Point(72, 69);
			this.LoadButton.Name = "LoadButton";
			this.LoadButton.Size = new System.Drawing.Size(60, 23);
			this.LoadButton.TabIndex = 14;
			this.LoadButton.Text = "Load...";
			this.LoadButton.UseVisualStyleBackColor = true;
			this.LoadButton.Click += new System.EventHandler(this.LoadButtonClick);
			this.TopPanel.Controls.Add(this.LoadButton);
			// 
			// SaveButton
			// 
			this.SaveButton.Enabled = false;
			this.SaveButton.Location = new System.Drawing.Point(136, 69);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Size = new System.Drawing.Size(60, 23);
			this.SaveButton.TabIndex = 15;
			this.SaveButton.Text = "Save";
			this.SaveButton.UseVisualStyleBackColor = true;
			this.SaveButton.Click += new System.EventHandler(this.SaveButtonClick);
			this.TopPanel.Controls.Add(this.SaveButton);
			// 
			// SaveAsButton
			// 
			this.SaveAsButton.Location = new System.Drawing.Point(200, 69);
			this.SaveAsButton.Name = "SaveAsButton";
			this.SaveAsButton.Size = new System.Drawing.Size(75, 23);
			this.SaveAsButton.TabIndex = 16;
			this.SaveAsButton.Text = "Save As...";
			this.SaveAsButton.UseVisualStyleBackColor = true;
			this.SaveAsButton.Click += new System.EventHandler(this.SaveAsButtonClick);
			this.TopPanel.Controls.Add(this.SaveAsButton);
			// 
			// OptionsButton
			// 
			this.OptionsButton.Location = new System.Drawing.Point(280, 69);
			this.OptionsButton.Name = "OptionsButton";
			this.OptionsButton.Size = new System.Drawing.Size(75, 23);
			this.OptionsButton.TabIndex = 17;
			this.OptionsButton.Text = "Options...";
			this.OptionsButton.UseVisualStyleBackColor = true;
			this.OptionsButton.Click += new System.EventHandler(this.OptionsButtonClick);
			this.TopPanel.Controls.Add(this.OptionsButton);
			// 
			// SelectUpdateButton
			// 
			this.SelectUpdateButton.Location = new System.Drawing.Point(370, 69);
			this.SelectUpdateButton.Name = "SelectUpdateButton";
			this.SelectUpdateButton.Size = new System.Drawing.Size(110, 23);
			this.SelectUpdateButton.TabIndex = 18;
			this.SelectUpdateButton.Text = "Select Update...";
			this.SelectUpdateButton.UseVisualStyleBackColor = true;
			this.SelectUpdateButton.Click += new System.EventHandler(this.SelectUpdateButtonClick);
			this.TopPanel.Controls.Add(this.SelectUpdateButton);
			// 
			// ComponentVersionsButton
			// 
			this.ComponentVersionsButton.Location = new System.Drawing.Point(484, 69);
			this.ComponentVersionsButton.Name = "ComponentVersionsButton";
			this.ComponentVersionsButton.Size = new System.Drawing.Size(140, 23);
			this.ComponentVersionsButton.TabIndex = 19;
			this.ComponentVersionsButton.Text = "Component Versions...";
			this.ComponentVersionsButton.UseVisualStyleBackColor = true;
			this.ComponentVersionsButton.Click += new System.EventHandler(this.ComponentVersionsButtonClick);
			this.TopPanel.Controls.Add(this.ComponentVersionsButton);
			// 
			// CheckPlayersButton
			// 
			this.CheckPlayersButton.Location = new System.Drawing.Point(628, 69);
			this.CheckPlayersButton.Name = "CheckPlayersButton";
			this.CheckPlayersButton.Size = new System.Drawing.Size(100, 23);
			this.CheckPlayersButton.TabIndex = 20;
			this.CheckPlayersButton.Text = "Check Players";
			this.CheckPlayersButton.UseVisualStyleBackColor = true;
			this.CheckPlayersButton.Click += new System.EventHandler(this.CheckPlayersButtonClick);
			this.TopPanel.Controls.Add(this.CheckPlayersButton);
			// 
			// UpdateButton
			// 
			this.UpdateButton.Enabled = false;
			this.UpdateButton.Location = new System.Drawing.Point(732, 69);
			this.UpdateButton.Name = "UpdateButton";
			this.UpdateButton.Size = new System.Drawing.Size(100, 23);
			this.UpdateButton.TabIndex = 21;
			this.UpdateButton.Text = "Update Players";
			this.UpdateButton.UseVisualStyleBackColor = true;
			this.UpdateButton.Click += new System.EventHandler(this.UpdateButtonClick);
			this.TopPanel.Controls.Add(this.UpdateButton);
			// 
			// ExportToPandoranButton
			// 
			this.ExportToPandoranButton.Visible = false;
			this.ExportToPandoranButton.Location = new System.Drawing.Point(836, 69);
			this.ExportToPandoranButton.Name = "ExportToPandoranButton";
			this.ExportToPandoranButton.Size = new System.Drawing.Size(80, 23);
			this.ExportToPandoranButton.TabIndex = 22;
			this.ExportToPandoranButton.Text = "Export";
			this.ExportToPandoranButton.UseVisualStyleBackColor = true;
			this.TopPanel.Controls.Add(this.ExportToPandoranButton);
			// 
			// UpdateIdCaption
			// 
			this.UpdateIdCaption.Location = new System.Drawing.Point(8, 102);
			this.UpdateIdCaption.Name = "UpdateIdCaption";
			this.UpdateIdCaption.Size = new System.Drawing.Size(70, 20);
			this.UpdateIdCaption.Text = "Update ID:";
			this.TopPanel.Controls.Add(this.UpdateIdCaption);
			// 
			// UpdateIdLabel
			// 
			this.UpdateIdLabel.Location = new System.Drawing.Point(80, 102);
			this.UpdateIdLabel.Name = "UpdateIdLabel";
			this.UpdateIdLabel.Size = new System.Drawing.Size(150, 20);
			this.TopPanel.Controls.Add(this.UpdateIdLabel);
			// 
			// TypeCaption
			// 
			this.TypeCaption.Location = new System.Drawing.Point(240, 102);
			this.TypeCaption.Name = "TypeCaption";
			this.TypeCaption.Size = new System.Drawing.Size(40, 20);
			this.TypeCaption.Text = "Type:";
			this.TopPanel.Controls.Add(this.TypeCaption);
			// 
			// TypeLabel
			// 
			this.TypeLabel.Location = new System.Drawing.Point(280, 102);
			this.TypeLabel.Name = "TypeLabel";
			this.TypeLabel.Size = new System.Drawing.Size(120, 20);
			this.TopPanel.Controls.Add(this.TypeLabel);
			// 
			// TargetCaption
			// 
			this.TargetCaption.Location = new System.Drawing.Point(410, 102);
			this.TargetCaption.Name = "TargetCaption";
			this.TargetCaption.Size = new System.Drawing.Size(55, 20);
			this.TargetCaption.Text = "Targets:";
			this.TopPanel.Controls.Add(this.TargetCaption);
			// 
			// TargetLabel
			// 
			this.TargetLabel.Location = new System.Drawing.Point(465, 102);
			this.TargetLabel.Name = "TargetLabel";
			this.TargetLabel.Size = new System.Drawing.Size(300, 20);
			this.TopPanel.Controls.Add(this.TargetLabel);
			// 
			// DescriptionCaption
			// 
			this.DescriptionCaption.Location = new System.Drawing.Point(8, 122);
			this.DescriptionCaption.Name = "DescriptionCaption";
			this.DescriptionCaption.Size = new System.Drawing.Size(70, 20);
			this.DescriptionCaption.Text = "Description:";
			this.TopPanel.Controls.Add(this.DescriptionCaption);
			// 
			// DescriptionLabel
			// 
			this.DescriptionLabel.Location = new System.Drawing.Point(80, 122);
			this.DescriptionLabel.Name = "DescriptionLabel";
			this.DescriptionLabel.Size = new System.Drawing.Size(680, 20);
			this.TopPanel.Controls.Add(this.DescriptionLabel);
			// 
			// CurrentIpListCaption
			// 
			this.CurrentIpListCaption.Location = new System.Drawing.Point(8, 142);
			this.CurrentIpListCaption.Name = "CurrentIpListCaption";
			this.CurrentIpListCaption.Size = new System.Drawing.Size(70, 20);
			this.CurrentIpListCaption.Text = "IP List:";
			this.TopPanel.Controls.Add(this.CurrentIpListCaption);
			// 
			// CurrentIpListLabel
			// 
			this.CurrentIpListLabel.Location = new System.Drawing.Point(80, 142);
			this.CurrentIpListLabel.Name = "CurrentIpListLabel";
			this.CurrentIpListLabel.Size = new System.Drawing.Size(600, 20);
			this.TopPanel.Controls.Add(this.CurrentIpListLabel);
			// 
			// BuildNumberLabel
			// 
			this.BuildNumberLabel.Location = new System.Drawing.Point(800, 142);
			this.BuildNumberLabel.Name = "BuildNumberLabel";
			this.BuildNumberLabel.Size = new System.Drawing.Size(120, 20);
			this.TopPanel.Controls.Add(this.BuildNumberLabel);
			// 
			// SelectedFilterCaption
			// 
			this.SelectedFilterCaption.Location = new System.Drawing.Point(72, 162);
			this.SelectedFilterCaption.Name = "SelectedFilterCaption";
			this.SelectedFilterCaption.Size = new System.Drawing.Size(140, 20);
			this.SelectedFilterCaption.Text = "Selected";
			this.TopPanel.Controls.Add(this.SelectedFilterCaption);
			// 
			// IpAddressFilterCaption
			// 
			this.IpAddressFilterCaption.Location = new System.Drawing.Point(216, 162);
			this.IpAddressFilterCaption.Name = "IpAddressFilterCaption";
			this.IpAddressFilterCaption.Size = new System.Drawing.Size(120, 20);
			this.IpAddressFilterCaption.Text = "Address";
			this.TopPanel.Controls.Add(this.IpAddressFilterCaption);
			// 
			// StoreNameFilterCaption
			// 
			this.StoreNameFilterCaption.Location = new System.Drawing.Point(340, 162);
			this.StoreNameFilterCaption.Name = "StoreNameFilterCaption";
			this.StoreNameFilterCaption.Size = new System.Drawing.Size(120, 20);
			this.StoreNameFilterCaption.Text = "Store";
			this.TopPanel.Controls.Add(this.StoreNameFilterCaption);
			// 
			// PlayerTypeFilterCaption
			// 
			this.PlayerTypeFilterCaption.Location = new System.Drawing.Point(464, 162);
			this.PlayerTypeFilterCaption.Name = "PlayerTypeFilterCaption";
			this.PlayerTypeFilterCaption.Size = new System.Drawing.Size(120, 20);
			this.PlayerTypeFilterCaption.Text = "Player Type";
			this.TopPanel.Controls.Add(this.PlayerTypeFilterCaption);
			// 
			// PackageIdFilterCaption
			// 
			this.PackageIdFilterCaption.Location = new System.Drawing.Point(588, 162);
			this.PackageIdFilterCaption.Name = "PackageIdFilterCaption";
			this.PackageIdFilterCaption.Size = new System.Drawing.Size(120, 20);
			this.PackageIdFilterCaption.Text = "Package Id";
			this.TopPanel.Controls.Add(this.PackageIdFilterCaption);
			// 
			// FilterCheckBox
			// 
			this.FilterCheckBox.Location = new System.Drawing.Point(8, 180);
			this.FilterCheckBox.Name = "FilterCheckBox";
			this.FilterCheckBox.Size = new System.Drawing.Size(60, 20);
			this.FilterCheckBox.TabIndex = 23;
			this.FilterCheckBox.Text = "Filter";
			this.FilterCheckBox.CheckedChanged += new System.EventHandler(this.FilterCheckBoxCheckedChanged);
			this.TopPanel.Controls.Add(this.FilterCheckBox);
			// 
			// SelectedFilterCombo
			// 
			this.SelectedFilterCombo.Enabled = false;
			this.SelectedFilterCombo.Location = new System.Drawing.Point(72, 180);
			this.SelectedFilterCombo.Name = "SelectedFilterCombo";
			this.SelectedFilterCombo.Size = new System.Drawing.Size(140, 20);
			this.SelectedFilterCombo.TabIndex = 24;
			this.SelectedFilterCombo.TextChanged += new System.EventHandler(this.SelectedFilterComboTextChanged);
			this.TopPanel.Controls.Add(this.SelectedFilterCombo);
			// 
			// IpAddressFilterCombo
			// 
			this.IpAddressFilterCombo.Enabled = false;
			this.IpAddressFilterCombo.Location = new System.Drawing.Point(216, 180);
			this.IpAddressFilterCombo.Name = "IpAddressFilterCombo";
			this.IpAddressFilterCombo.Size = new System.Drawing.Size(120, 20);
			this.IpAddressFilterCombo.TabIndex = 25;
			this.IpAddressFilterCombo.TextChanged += new System.EventHandler(this.IpAddressFilterComboTextChanged);
			this.TopPanel.Controls.Add(this.IpAddressFilterCombo);
			// 
			// StoreNameFilterCombo
			// 
			this.StoreNameFilterCombo.Enabled = false;
			this.StoreNameFilterCombo.Location = new System.Drawing.Point(340, 180);
			this.StoreNameFilterCombo.Name = "StoreNameFilterCombo";
			this.StoreNameFilterCombo.Size = new System.Drawing.Size(120, 20);
			this.StoreNameFilterCombo.TabIndex = 26;
			this.StoreNameFilterCombo.TextChanged += new System.EventHandler(this.StoreNameFilterComboTextChanged);
			this.TopPanel.Controls.Add(this.StoreNameFilterCombo);
			// 
			// PlayerTypeFilterCombo
			// 
			this.PlayerTypeFilterCombo.Enabled = false;
			this.PlayerTypeFilterCombo.Location = new System.Drawing.Point(464, 180);
			this.PlayerTypeFilterCombo.Name = "PlayerTypeFilterCombo";
			this.PlayerTypeFilterCombo.Size = new System.Drawing.Size(120, 20);
			this.PlayerTypeFilterCombo.TabIndex = 27;
			this.PlayerTypeFilterCombo.TextChanged += new System.EventHandler(this.PlayerTypeFilterComboTextChanged);
			this.TopPanel.Controls.Add(this.PlayerTypeFilterCombo);
			// 
			// PackageIdFilterCombo
			// 
			this.PackageIdFilterCombo.Enabled = false;
			this.PackageIdFilterCombo.Location = new System.Drawing.Point(588, 180);
			this.PackageIdFilterCombo.Name = "PackageIdFilterCombo";
			this.PackageIdFilterCombo.Size = new System.Drawing.Size(120, 20);
			this.PackageIdFilterCombo.TabIndex = 28;
			this.PackageIdFilterCombo.TextChanged += new System.EventHandler(this.PackageIdFilterComboTextChanged);
			this.TopPanel.Controls.Add(this.PackageIdFilterCombo);
			// 
			// TopPanel
			// 
			this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TopPanel.Name = "TopPanel";
			this.TopPanel.Size = new System.Drawing.Size(984, 208);
			// 
			// CheckColumn
			// 
			this.CheckColumn.Text = "";
			// 
			// IpAddressColumn
			// 
			this.IpAddressColumn.Text = "IP Address";
			// 
			// PasswordColumn
			// 
			this.PasswordColumn.Text = "Password";
			// 
			// PingStatusColumn
			// 
			this.PingStatusColumn.Text = "Ping";
			// 
			// PackageIdColumn
			// 
			this.PackageIdColumn.Text = "Package Id";
			// 
			// UpdateStatusColumn
			// 
			this.UpdateStatusColumn.Text = "Update Status";
			// 
			// LogColumn
			// 
			this.LogColumn.Text = "Log";
			// 
			// DescriptionColumn
			// 
			this.DescriptionColumn.Text = "Description";
			// 
			// StoreNameColumn
			// 
			this.StoreNameColumn.Text = "Store";
			// 
			// PlayerTypeColumn
			// 
			this.PlayerTypeColumn.Text = "Player Type";
			// 
			// NotesColumn
			// 
			this.NotesColumn.Text = "Notes";
			// 
			// IpListMenu
			// 
			this.IpListMenu.Name = "IpListMenu";
			this.IpListMenu.Opening += new System.ComponentModel.CancelEventHandler(this.IpListMenuOpening);
			// 
			// IpList
			// 
			this.IpList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.CheckColumn,
				this.IpAddressColumn,
				this.PasswordColumn,
				this.PingStatusColumn,
				this.PackageIdColumn,
				this.UpdateStatusColumn,
				this.LogColumn,
				this.DescriptionColumn,
				this.StoreNameColumn,
				this.PlayerTypeColumn,
				this.NotesColumn});
			this.IpList.ContextMenuStrip = this.IpListMenu;
			this.IpList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.IpList.FullRowSelect = true;
			this.IpList.GridLines = true;
			this.IpList.HideSelection = false;
			this.IpList.Name = "IpList";
			this.IpList.TabIndex = 29;
			this.IpList.View = System.Windows.Forms.View.Details;
			this.IpList.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.IpListColumnClick);
			this.IpList.SelectedIndexChanged += new System.EventHandler(this.IpListSelectedIndexChanged);
			this.IpList.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IpListKeyUp);
			this.IpList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.IpListMouseClick);
			// 
			// MainView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(984, 612);
			this.Controls.Add(this.IpList);
			this.Controls.Add(this.TopPanel);
			this.Name = "MainView";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Updater Manager";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainViewFormClosing);
			this.Load += new System.EventHandler(this.MainViewLoad);
			this.Resize += new System.EventHandler(this.MainViewResize);
			this.TopPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
