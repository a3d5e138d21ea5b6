/*
 * Shows battery records from the database in a sortable grid and lets the user filter them with
 * optional search conditions. Each condition is a panel with a checkbox, an input and, for numeric
 * ones, an "and above"/"below" toggle; Search turns the checked conditions into a filter string
 * joined by AND or OR and hands it to BatteryListUpdate, which reloads the grid and reapplies the
 * last sort. A context menu chooses which condition panels are visible and offers add, edit,
 * delete and maintenance actions, which call back into the main form. The constructor builds the
 * grid, but InitializeView must run before any search, clear or menu action, because it creates
 * the context menu those rely on; ClosingView writes panel visibility and column widths back to
 * BmsConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using BMS.Properties;

namespace BMS;

public partial class DataBaseView : UserControl
{
	/// <summary>
	/// Main form set through MainForm; every menu and double-click action goes through it, so it
	/// must be set before the user can trigger them.
	/// </summary>
	private frmMain fmain;

	/// <summary>
	/// Created by InitializeContextMenu; items are looked up by their BmsConst name, and condition
	/// items carry their panel in Tag.
	/// </summary>
	private ContextMenuStrip contextMenu;

	/// <summary>
	/// Name of the column the grid is sorted by, kept between reloads so BatteryListUpdate can sort
	/// new rows the same way.
	/// </summary>
	private string listSortColName;

	/// <summary>
	/// Direction paired with listSortColName; starts as Descending by DateOfRecord and is updated
	/// by dgvBatteryList_Sorted.
	/// </summary>
	private ListSortDirection listSortDir;

	/// <summary>
	/// Builds the menu in three groups split by separators: ten checkable condition items, then
	/// new/edit/delete, then database maintenance. Each condition item starts checked when its
	/// BmsConfig flag is non-zero, and its Tag holds the panel it shows or hides. Checked is set
	/// before CheckedChanged is subscribed, so building the menu does not touch the panels;
	/// InitializeSearchCondition applies the initial visibility afterwards.
	/// </summary>
	private void InitializeContextMenu()
	{
		contextMenu = new ContextMenuStrip();
		ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
		// The item name is the lookup key used by ClosingView; it must stay equal to the BmsConst
		// value.
		toolStripMenuItem.Name = BmsConst.NumberOfCycles;
		toolStripMenuItem.Text = Resources.NumberOfCycle;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.Cycle != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlNumberOfCycles;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.LastDischargeCapacity;
		toolStripMenuItem.Text = Resources.LastDischargeCapacity_Header;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.RemainCapacity != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlRemainCapacity;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.LastDischargeDuration;
		toolStripMenuItem.Text = Resources.LastDischargeDuration;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.DischargeDuration != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlLastDischargeDuration;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.DaysSinceFirstFullCharge;
		toolStripMenuItem.Text = Resources.DaysSinceFFC;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.DaysSinceFFC != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlNoOfDaysSinceFFC;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.NumberOfOverDischarge;
		toolStripMenuItem.Text = Resources.NumberOfOverDischarge;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.OverDischarge != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlNoOfOverDischarge;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.NumberOfHighLoads;
		toolStripMenuItem.Text = Resources.NumberOfHighLoads;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.HighLoad != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlNoOfHighLoad;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.LengthOfInactivity;
		toolStripMenuItem.Text = Resources.LengthOfInactivity;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.Inactivity != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlLengthOfStorage;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.BatteryModel;
		toolStripMenuItem.Text = Resources.BatteryModel;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.Model != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlModel;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.SerialNumber;
		toolStripMenuItem.Text = Resources.SerialNumber;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.Serial != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlSerialNumber;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.UserID;
		toolStripMenuItem.Text = Resources.UserID;
		toolStripMenuItem.Checked = BmsConfig.Database.searchItem.UserID != 0;
		toolStripMenuItem.CheckOnClick = true;
		toolStripMenuItem.Tag = pnlUserId;
		toolStripMenuItem.CheckedChanged += menu_CheckedChanged;
		contextMenu.Items.Add(toolStripMenuItem);
		// Items without a panel Tag are skipped by the visibility loop in
		// InitializeSearchCondition and by menu_CheckedChanged.
		contextMenu.Items.Add(new ToolStripSeparator());
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.NewBattery;
		toolStripMenuItem.Text = Resources.NewBattery;
		toolStripMenuItem.Tag = null;
		toolStripMenuItem.Click += menuAdd_Click;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.EditBattery;
		toolStripMenuItem.Text = Resources.EditBattery;
		toolStripMenuItem.Tag = null;
		// Edit and delete start disabled; BatteryListUpdate enables them only once the grid has at
		// least one row, and BatteryListClear disables them again.
		toolStripMenuItem.Enabled = false;
		toolStripMenuItem.Click += menuEdit_Click;
		contextMenu.Items.Add(toolStripMenuItem);
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.DeleteBattery;
		toolStripMenuItem.Text = Resources.DeleteBattery;
		toolStripMenuItem.Tag = null;
		toolStripMenuItem.Enabled = false;
		toolStripMenuItem.Click += menuDelete_Click;
		contextMenu.Items.Add(toolStripMenuItem);
		contextMenu.Items.Add(new ToolStripSeparator());
		toolStripMenuItem = new ToolStripMenuItem();
		toolStripMenuItem.Name = BmsConst.DatabaseMainte;
		toolStripMenuItem.Text = Resources.DatabaseMainte;
		toolStripMenuItem.Tag = null;
		toolStripMenuItem.Click += menuDbMainte_Click;
		contextMenu.Items.Add(toolStripMenuItem);
	}

	/// <summary>
	/// Sets up the read-only, single-selection grid and its columns once, from the constructor.
	/// Column names are BmsConst keys so every other method can index cells by name rather than
	/// position.
	/// </summary>
	private void InitializeBatteryList()
	{
		dgvBatteryList.CellDoubleClick += dgvBatteryList_DoubleClick;
		dgvBatteryList.Sorted += dgvBatteryList_Sorted;
		dgvBatteryList.BorderStyle = BorderStyle.None;
		dgvBatteryList.Dock = DockStyle.Fill;
		dgvBatteryList.BackgroundColor = Color.WhiteSmoke;
		dgvBatteryList.CellBorderStyle = DataGridViewCellBorderStyle.Single;
		dgvBatteryList.TabStop = false;
		dgvBatteryList.ShowCellToolTips = false;
		dgvBatteryList.ReadOnly = true;
		dgvBatteryList.RowHeadersVisible = false;
		dgvBatteryList.AllowUserToAddRows = false;
		dgvBatteryList.AllowUserToDeleteRows = false;
		dgvBatteryList.AllowUserToResizeRows = false;
		dgvBatteryList.MultiSelect = false;
		dgvBatteryList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
		dgvBatteryList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
		dgvBatteryList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		if (BmsConfig.IsLangJa())
		{
			// Only the grid font is changed here; the cell style set at the end overrides the font
			// of data cells with Arial, so this mainly affects the headers.
			dgvBatteryList.Font = new Font("Yu Gothic UI", 9f);
		}
		dgvBatteryList.Columns.Add(BmsConst.DateOfRecord, Resources.DateOfRecord);
		// "d" shows DateOfRecord as a short date in the current culture.
		dgvBatteryList.Columns[BmsConst.DateOfRecord].DefaultCellStyle.Format = "d";
		dgvBatteryList.Columns.Add(BmsConst.BatteryModel, Resources.BatteryModel);
		dgvBatteryList.Columns.Add(BmsConst.SerialNumber, Resources.SerialNumber);
		dgvBatteryList.Columns.Add(BmsConst.UserID, Resources.UserID);
		dgvBatteryList.Columns.Add(BmsConst.NumberOfCycles, Resources.NumberOfCycle_Header);
		dgvBatteryList.Columns.Add(BmsConst.LastDischargeCapacity, Resources.LastDischargeCapacity_Header);
		dgvBatteryList.Columns.Add(BmsConst.LastDischargeDuration, Resources.LastDischargeDuration_Header);
		dgvBatteryList.Columns.Add(BmsConst.LastDischargeLoad, Resources.LastDischargeLoad_Header);
		dgvBatteryList.Columns.Add(BmsConst.DaysSinceFirstFullCharge, Resources.DaysSinceFFC_Header);
		dgvBatteryList.Columns.Add(BmsConst.NumberOfOverDischarge, Resources.NumberOfOverDischarge);
		dgvBatteryList.Columns.Add(BmsConst.NumberOfHighLoads, Resources.NumberOfHighLoads);
		dgvBatteryList.Columns.Add(BmsConst.LengthOfInactivity, Resources.LengthOfInactivity_Header);
		// Hidden column carrying the record id of each row, read back by
		// dgvBatteryList_DoubleClick to open that exact record.
		dgvBatteryList.Columns.Add(BmsConst.RecordID, BmsConst.RecordID);
		dgvBatteryList.Columns[BmsConst.RecordID].Visible = false;
		DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
		dataGridViewCellStyle.Font = new Font("Arial", 9f);
		dgvBatteryList.DefaultCellStyle = dataGridViewCellStyle;
	}

	/// <summary>
	/// Empties the grid, removes every sort arrow from the headers and disables edit and delete,
	/// since they need a selected row.
	/// </summary>
	private void BatteryListClear()
	{
		dgvBatteryList.Rows.Clear();
		dgvBatteryList.Columns[BmsConst.DateOfRecord].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.BatteryModel].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.SerialNumber].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.UserID].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.NumberOfCycles].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.LastDischargeCapacity].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.LastDischargeDuration].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.LastDischargeLoad].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.DaysSinceFirstFullCharge].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.NumberOfOverDischarge].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.NumberOfHighLoads].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.LengthOfInactivity].HeaderCell.SortGlyphDirection = SortOrder.None;
		dgvBatteryList.Columns[BmsConst.RecordID].HeaderCell.SortGlyphDirection = SortOrder.None;
		contextMenu.Items[BmsConst.EditBattery].Enabled = false;
		contextMenu.Items[BmsConst.DeleteBattery].Enabled = false;
	}

	/// <summary>
	/// Reloads the grid from the database with the given filter and reapplies the remembered sort.
	/// Day-based fields are stored as day numbers counted from 1 January 2000 and shown as days
	/// elapsed up to today; discharge values are stored in tenths. Negative stored values leave the
	/// cell empty.
	/// </summary>
	private void BatteryListUpdate(string filter, bool withLastDischarge)
	{
		List<BatteryDetail> latestBatteryDetailRecords = BmsDatabase.GetLatestBatteryDetailRecords(filter, withLastDischarge);
		DateTime dayBase = new DateTime(2000, 1, 1);
		// Today's day number from the same base as the stored values; clamped to 0 so a clock set
		// before 2000 does not produce negative ages.
		int today = (int)(DateTime.Now - dayBase).TotalDays;
		if (today < 0)
		{
			today = 0;
		}
		BatteryListClear();
		foreach (BatteryDetail item in latestBatteryDetailRecords)
		{
			int index = dgvBatteryList.Rows.Add();
			dgvBatteryList[BmsConst.DateOfRecord, index].Value = item.DateOfRecord;
			dgvBatteryList[BmsConst.BatteryModel, index].Value = item.BatteryModel;
			dgvBatteryList[BmsConst.SerialNumber, index].Value = item.SerialNumber;
			dgvBatteryList[BmsConst.UserID, index].Value = item.BatteryUserId;
			dgvBatteryList[BmsConst.NumberOfCycles, index].Value = item.NumberOfCycles;
			if (item.LastDischargeCapacity >= 0)
			{
				// Stored in tenths, so a stored 125 is shown as 12.5.
				dgvBatteryList[BmsConst.LastDischargeCapacity, index].Value = (double)item.LastDischargeCapacity / 10.0;
			}
			if (item.LastDischargeDuration >= 0)
			{
				dgvBatteryList[BmsConst.LastDischargeDuration, index].Value = (double)item.LastDischargeDuration / 10.0;
			}
			if (item.LastDischargeLoad >= 0)
			{
				dgvBatteryList[BmsConst.LastDischargeLoad, index].Value = (double)item.LastDischargeLoad / 10.0;
			}
			// The cell is filled only for a valid day number not in the future; for example today
			// 9000 and a stored 8970 shows 30 days.
			if (item.DaysSinceFirstFullCharge >= 0 && today >= item.DaysSinceFirstFullCharge)
			{
				dgvBatteryList[BmsConst.DaysSinceFirstFullCharge, index].Value = today - item.DaysSinceFirstFullCharge;
			}
			dgvBatteryList[BmsConst.NumberOfOverDischarge, index].Value = item.NumberOfOverDischarge;
			dgvBatteryList[BmsConst.NumberOfHighLoads, index].Value = item.NumberOfHighLoads;
			if (item.LengthOfInactivity >= 0 && today >= item.LengthOfInactivity)
			{
				dgvBatteryList[BmsConst.LengthOfInactivity, index].Value = today - item.LengthOfInactivity;
			}
			dgvBatteryList[BmsConst.RecordID, index].Value = item.Id;
		}
		// Sorting, selecting the first cell and enabling edit/delete only make sense with rows; on
		// an empty result the menu items stay disabled from BatteryListClear.
		if (dgvBatteryList.RowCount > 0)
		{
			// Reapplies the last sort chosen by the user, or DateOfRecord descending by default.
			dgvBatteryList.Sort(dgvBatteryList.Columns[listSortColName], listSortDir);
			dgvBatteryList.CurrentCell = dgvBatteryList[0, 0];
			contextMenu.Items[BmsConst.EditBattery].Enabled = true;
			contextMenu.Items[BmsConst.DeleteBattery].Enabled = true;
		}
	}

	/// <summary>
	/// Refills the model dropdown from the database; the leading empty entry lets the user choose
	/// "no value", which cobox_TextChanged turns into an unchecked condition.
	/// </summary>
	private void InitializeBatteryModels()
	{
		List<string> distinctBatteryModel = BmsDatabase.GetDistinctBatteryModel("");
		coboxModel.Items.Clear();
		coboxModel.Items.Add("");
		coboxModel.Items.AddRange(distinctBatteryModel.ToArray());
	}

	/// <summary>
	/// Same pattern as InitializeBatteryModels for serial numbers, with an empty first entry.
	/// </summary>
	private void InitializeSerialNos()
	{
		List<string> distinctSerialNos = BmsDatabase.GetDistinctSerialNos("");
		coboxSerialNumber.Items.Clear();
		coboxSerialNumber.Items.Add("");
		coboxSerialNumber.Items.AddRange(distinctSerialNos.ToArray());
	}

	/// <summary>
	/// Like the other dropdown fillers, but null or empty ids from the database are skipped so the
	/// only blank entry is the leading one.
	/// </summary>
	private void InitializeUserIds()
	{
		List<string> distinctUserIds = BmsDatabase.GetDistinctUserIds("");
		coboxUserId.Items.Clear();
		coboxUserId.Items.Add("");
		foreach (string item in distinctUserIds)
		{
			if (!string.IsNullOrEmpty(item))
			{
				coboxUserId.Items.Add(item);
			}
		}
	}

	/// <summary>
	/// Fills the dropdowns, resets every condition, then wires Tags: each input and each panel
	/// points to its checkbox. SearchConditionClear runs before the Tags exist, so its text resets
	/// do not fire the checkbox-sync logic. The final loop mirrors menu_CheckedChanged for the
	/// initial menu state and needs contextMenu to exist already.
	/// </summary>
	private void InitializeSearchCondition()
	{
		InitializeBatteryModels();
		InitializeSerialNos();
		InitializeUserIds();
		SearchConditionClear();
		// ltbox_TextChanged and cobox_TextChanged read these Tags to check or uncheck the matching
		// condition.
		ltboxNumberOfCycles.Tag = cboxNumberOfCycles;
		ltboxRemainCapacity.Tag = cboxRemainCapacity;
		ltboxLastDischargeDuration.Tag = cboxLastDischargeDuration;
		ltboxNoOfDaysSinceFFC.Tag = cboxNoOfDaysSinceFFC;
		ltboxNoOfOverDischarge.Tag = cboxNoOfOverDischarge;
		ltboxNoOfHighLoad.Tag = cboxNoOfHighLoad;
		ltboxLengthOfStorage.Tag = cboxLengthOfStorage;
		coboxModel.Tag = cboxModel;
		coboxSerialNumber.Tag = cboxSerialNumber;
		coboxUserId.Tag = cboxUserId;
		// menu_CheckedChanged reads the panel Tag to uncheck a condition when its panel is hidden.
		pnlNumberOfCycles.Tag = cboxNumberOfCycles;
		pnlRemainCapacity.Tag = cboxRemainCapacity;
		pnlLastDischargeDuration.Tag = cboxLastDischargeDuration;
		pnlNoOfDaysSinceFFC.Tag = cboxNoOfDaysSinceFFC;
		pnlNoOfOverDischarge.Tag = cboxNoOfOverDischarge;
		pnlNoOfHighLoad.Tag = cboxNoOfHighLoad;
		pnlLengthOfStorage.Tag = cboxLengthOfStorage;
		pnlModel.Tag = cboxModel;
		pnlSerialNumber.Tag = cboxSerialNumber;
		pnlUserId.Tag = cboxUserId;
		foreach (object item in contextMenu.Items)
		{
			if (item is ToolStripMenuItem toolStripMenuItem && toolStripMenuItem.Tag is Panel panel)
			{
				if (toolStripMenuItem.Checked)
				{
					panel.Visible = true;
					continue;
				}
				// A hidden panel's checkbox is cleared so a condition the user can no longer see
				// never filters the search.
				panel.Visible = false;
				if (panel.Tag is CheckBox checkBox)
				{
					checkBox.Checked = false;
				}
			}
		}
	}

	/// <summary>
	/// Restores defaults: AND joining, all conditions unchecked and empty, every toggle reading
	/// "and above", and no dropdown selection. Setting SelectedIndex to -1 raises
	/// SelectedIndexChanged, which also clears the linked checkbox once Tags are wired.
	/// </summary>
	private void SearchConditionClear()
	{
		rbtnAnd.Checked = true;
		rbtnOr.Checked = false;
		cboxNumberOfCycles.Checked = false;
		ltboxNumberOfCycles.Text = "";
		fbtnNumberOfCycles.Text = Resources.AndAbove;
		cboxRemainCapacity.Checked = false;
		ltboxRemainCapacity.Text = "";
		fbtnRemainCapacity.Text = Resources.AndAbove;
		cboxLastDischargeDuration.Checked = false;
		ltboxLastDischargeDuration.Text = "";
		fbtnLastDischargeDuration.Text = Resources.AndAbove;
		cboxNoOfDaysSinceFFC.Checked = false;
		ltboxNoOfDaysSinceFFC.Text = "";
		fbtnNoOfDaysSinceFFC.Text = Resources.AndAbove;
		cboxNoOfOverDischarge.Checked = false;
		ltboxNoOfOverDischarge.Text = "";
		fbtnNoOfOverDischarge.Text = Resources.AndAbove;
		cboxNoOfHighLoad.Checked = false;
		ltboxNoOfHighLoad.Text = "";
		fbtnNoOfHighLoad.Text = Resources.AndAbove;
		cboxLengthOfStorage.Checked = false;
		ltboxLengthOfStorage.Text = "";
		fbtnLengthOfStorage.Text = Resources.AndAbove;
		cboxModel.Checked = false;
		coboxModel.SelectedIndex = -1;
		cboxSerialNumber.Checked = false;
		coboxSerialNumber.SelectedIndex = -1;
		cboxUserId.Checked = false;
		coboxUserId.SelectedIndex = -1;
	}

	/// <summary>
	/// Builds a filter string from the checked conditions in a fixed order and passes it to
	/// BatteryListUpdate. A checked condition with empty input is unchecked and skipped. Each
	/// clause after the first is preceded by the chosen joiner. The toggle text decides the
	/// operator: Resources.AndAbove means at least the value, anything else means below it.
	/// </summary>
	private void Search()
	{
		int clauseCount = 0;
		string filter = "";
		string joiner = "AND";
		// Set for either discharge-based condition and when no condition applies; it is passed
		// through unchanged to the database query.
		bool withLastDischarge = false;
		if (rbtnOr.Checked)
		{
			joiner = "OR";
		}
		try
		{
			if (cboxNumberOfCycles.Checked)
			{
				string entry = ltboxNumberOfCycles.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					// The key filter allows only digits, so parsing fails mainly on overflow, for
					// example "99999999999"; the catch below shows the message and returns without
					// touching the grid.
					int limit = int.Parse(entry);
					string comparison = ((!(fbtnNumberOfCycles.Text == Resources.AndAbove)) ? "< " : ">= ");
					filter = filter + "NumberOfCycles " + comparison + limit;
					clauseCount++;
				}
				else
				{
					cboxNumberOfCycles.Checked = false;
				}
			}
			if (cboxRemainCapacity.Checked)
			{
				string entry = ltboxRemainCapacity.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					int limit = int.Parse(entry);
					// Capacity is stored in tenths, so an entry of 12 becomes 120 to compare
					// against the stored value.
					limit *= 10;
					// The "below" form adds a lower bound of 0, so rows with a negative stored
					// value are excluded; entry 12 gives "LastDischargeCapacity >= 0 AND
					// LastDischargeCapacity < 120".
					string comparison = ((!(fbtnRemainCapacity.Text == Resources.AndAbove)) ? ">= 0 AND LastDischargeCapacity < " : ">= ");
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " LastDischargeCapacity " + comparison + limit;
					clauseCount++;
					withLastDischarge = true;
				}
				else
				{
					cboxRemainCapacity.Checked = false;
				}
			}
			if (cboxLastDischargeDuration.Checked)
			{
				string entry = ltboxLastDischargeDuration.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					int limit = int.Parse(entry);
					limit *= 10;
					// Same tenths scaling and non-negative lower bound as capacity.
					string comparison = ((!(fbtnLastDischargeDuration.Text == Resources.AndAbove)) ? ">= 0 AND LastDischargeDuration < " : ">= ");
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " LastDischargeDuration " + comparison + limit;
					clauseCount++;
					withLastDischarge = true;
				}
				else
				{
					cboxLastDischargeDuration.Checked = false;
				}
			}
			if (cboxNoOfDaysSinceFFC.Checked)
			{
				string entry = ltboxNoOfDaysSinceFFC.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					int limit = int.Parse(entry);
					DateTime dayBase = new DateTime(2000, 1, 1);
					// Converts "days elapsed" into a stored day-number cutoff. With today 9000 and
					// entry 30 the limit is 8970; "and above" keeps values in 0..8970 (charged 30
					// or more days ago), "below" keeps values above 8970.
					limit = (int)(DateTime.Now - dayBase).TotalDays - limit;
					string comparison = ((!(fbtnNoOfDaysSinceFFC.Text == Resources.AndAbove)) ? "> " : ">= 0 AND DaysSinceFirstFullCharge <= ");
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " DaysSinceFirstFullCharge " + comparison + limit;
					clauseCount++;
				}
				else
				{
					cboxNoOfDaysSinceFFC.Checked = false;
				}
			}
			if (cboxNoOfOverDischarge.Checked)
			{
				string entry = ltboxNoOfOverDischarge.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					int limit = int.Parse(entry);
					string comparison = ((!(fbtnNoOfOverDischarge.Text == Resources.AndAbove)) ? "< " : ">= ");
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " NumberOfOverDischarge " + comparison + limit;
					clauseCount++;
				}
				else
				{
					cboxNoOfOverDischarge.Checked = false;
				}
			}
			if (cboxNoOfHighLoad.Checked)
			{
				string entry = ltboxNoOfHighLoad.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					int limit = int.Parse(entry);
					string comparison = ((!(fbtnNoOfHighLoad.Text == Resources.AndAbove)) ? "< " : ">= ");
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " NumberOfHighLoads " + comparison + limit;
					clauseCount++;
				}
				else
				{
					cboxNoOfHighLoad.Checked = false;
				}
			}
			if (cboxLengthOfStorage.Checked)
			{
				string entry = ltboxLengthOfStorage.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					int limit = int.Parse(entry);
					DateTime dayBase = new DateTime(2000, 1, 1);
					// Same day-number conversion and operator choice as days since first full
					// charge.
					limit = (int)(DateTime.Now - dayBase).TotalDays - limit;
					string comparison = ((!(fbtnLengthOfStorage.Text == Resources.AndAbove)) ? "> " : ">= 0 AND LengthOfInactivity <= ");
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " LengthOfInactivity " + comparison + limit;
					clauseCount++;
				}
				else
				{
					cboxLengthOfStorage.Checked = false;
				}
			}
			if (cboxModel.Checked)
			{
				string entry = coboxModel.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					// Single quotes are doubled so a value containing a quote stays inside the
					// quoted literal.
					filter = filter + " BatteryModel = '" + entry.Replace("'", "''") + "'";
					clauseCount++;
				}
				else
				{
					cboxModel.Checked = false;
				}
			}
			if (cboxSerialNumber.Checked)
			{
				string entry = coboxSerialNumber.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					filter = filter + " SerialNumber = '" + entry.Replace("'", "''") + "'";
					clauseCount++;
				}
				else
				{
					cboxSerialNumber.Checked = false;
				}
			}
			if (cboxUserId.Checked)
			{
				string entry = coboxUserId.Text;
				if (!string.IsNullOrEmpty(entry))
				{
					if (clauseCount > 0)
					{
						filter = filter + " " + joiner + " ";
					}
					// The user id is the last clause checked, so clauseCount is not read again
					// afterwards.
					filter = filter + " BatteryUserId = '" + entry.Replace("'", "''") + "'";
				}
				else
				{
					cboxUserId.Checked = false;
				}
			}
			// With no conditions the query runs unfiltered and asks for the last-discharge data as
			// well.
			if (filter == "")
			{
				withLastDischarge = true;
			}
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
			return;
		}
		BatteryListUpdate(filter, withLastDischarge);
	}

	/// <summary>
	/// Builds the designer controls and the grid columns; the context menu and conditions are set
	/// up later by InitializeView.
	/// </summary>
	public DataBaseView()
	{
		InitializeComponent();
		InitializeBatteryList();
		listSortColName = BmsConst.DateOfRecord;
		listSortDir = ListSortDirection.Descending;
	}

	/// <summary>
	/// Must be called once after construction: creates the context menu, then the search conditions
	/// that depend on it, then restores saved column widths.
	/// </summary>
	public void InitializeView()
	{
		InitializeContextMenu();
		InitializeSearchCondition();
		dgvBatteryList.Columns[BmsConst.DateOfRecord].Width = BmsConfig.Database.columnWidth.Date;
		dgvBatteryList.Columns[BmsConst.BatteryModel].Width = BmsConfig.Database.columnWidth.Model;
		dgvBatteryList.Columns[BmsConst.SerialNumber].Width = BmsConfig.Database.columnWidth.Serial;
		dgvBatteryList.Columns[BmsConst.UserID].Width = BmsConfig.Database.columnWidth.UserId;
		dgvBatteryList.Columns[BmsConst.NumberOfCycles].Width = BmsConfig.Database.columnWidth.Cycles;
		dgvBatteryList.Columns[BmsConst.LastDischargeCapacity].Width = BmsConfig.Database.columnWidth.DischargeCapacity;
		dgvBatteryList.Columns[BmsConst.LastDischargeDuration].Width = BmsConfig.Database.columnWidth.DischargeDuration;
		dgvBatteryList.Columns[BmsConst.LastDischargeLoad].Width = BmsConfig.Database.columnWidth.DischargeLoad;
		dgvBatteryList.Columns[BmsConst.DaysSinceFirstFullCharge].Width = BmsConfig.Database.columnWidth.DaysSinceFFC;
		dgvBatteryList.Columns[BmsConst.NumberOfOverDischarge].Width = BmsConfig.Database.columnWidth.OverDischarge;
		dgvBatteryList.Columns[BmsConst.NumberOfHighLoads].Width = BmsConfig.Database.columnWidth.HighLoad;
		dgvBatteryList.Columns[BmsConst.LengthOfInactivity].Width = BmsConfig.Database.columnWidth.Inactivity;
	}

	/// <summary>
	/// Counterpart of InitializeView: stores each condition's menu check state as 1 or 0 and the
	/// current column widths in BmsConfig. The casts rely on the condition items being
	/// ToolStripMenuItems found by their BmsConst names.
	/// </summary>
	public void ClosingView()
	{
		BmsConfig.Database.searchItem.Cycle = (((ToolStripMenuItem)contextMenu.Items[BmsConst.NumberOfCycles]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.RemainCapacity = (((ToolStripMenuItem)contextMenu.Items[BmsConst.LastDischargeCapacity]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.DischargeDuration = (((ToolStripMenuItem)contextMenu.Items[BmsConst.LastDischargeDuration]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.DaysSinceFFC = (((ToolStripMenuItem)contextMenu.Items[BmsConst.DaysSinceFirstFullCharge]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.OverDischarge = (((ToolStripMenuItem)contextMenu.Items[BmsConst.NumberOfOverDischarge]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.HighLoad = (((ToolStripMenuItem)contextMenu.Items[BmsConst.NumberOfHighLoads]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.Inactivity = (((ToolStripMenuItem)contextMenu.Items[BmsConst.LengthOfInactivity]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.Model = (((ToolStripMenuItem)contextMenu.Items[BmsConst.BatteryModel]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.Serial = (((ToolStripMenuItem)contextMenu.Items[BmsConst.SerialNumber]).Checked ? 1 : 0);
		BmsConfig.Database.searchItem.UserID = (((ToolStripMenuItem)contextMenu.Items[BmsConst.UserID]).Checked ? 1 : 0);
		BmsConfig.Database.columnWidth.Date = dgvBatteryList.Columns[BmsConst.DateOfRecord].Width;
		BmsConfig.Database.columnWidth.Model = dgvBatteryList.Columns[BmsConst.BatteryModel].Width;
		BmsConfig.Database.columnWidth.Serial = dgvBatteryList.Columns[BmsConst.SerialNumber].Width;
		BmsConfig.Database.columnWidth.UserId = dgvBatteryList.Columns[BmsConst.UserID].Width;
		BmsConfig.Database.columnWidth.Cycles = dgvBatteryList.Columns[BmsConst.NumberOfCycles].Width;
		BmsConfig.Database.columnWidth.DischargeCapacity = dgvBatteryList.Columns[BmsConst.LastDischargeCapacity].Width;
		BmsConfig.Database.columnWidth.DischargeDuration = dgvBatteryList.Columns[BmsConst.LastDischargeDuration].Width;
		BmsConfig.Database.columnWidth.DischargeLoad = dgvBatteryList.Columns[BmsConst.LastDischargeLoad].Width;
		BmsConfig.Database.columnWidth.DaysSinceFFC = dgvBatteryList.Columns[BmsConst.DaysSinceFirstFullCharge].Width;
		BmsConfig.Database.columnWidth.OverDischarge = dgvBatteryList.Columns[BmsConst.NumberOfOverDischarge].Width;
		BmsConfig.Database.columnWidth.HighLoad = dgvBatteryList.Columns[BmsConst.NumberOfHighLoads].Width;
		BmsConfig.Database.columnWidth.Inactivity = dgvBatteryList.Columns[BmsConst.LengthOfInactivity].Width;
	}

	/// <summary>
	/// Write-only link to the main form used for opening battery views and broadcasting database
	/// changes.
	/// </summary>
	public frmMain MainForm
	{
		set
		{
			fmain = value;
		}
	}

	/// <summary>
	/// Refreshes the three dropdowns after the database changes and reruns the current search only
	/// if the grid shows rows, so a cleared list stays empty.
	/// </summary>
	public void DataBaseUpdate(string model, string serial)
	{
		InitializeBatteryModels();
		InitializeSerialNos();
		InitializeUserIds();
		if (dgvBatteryList.Rows.Count >= 1)
		{
			Search();
		}
	}

	private void DataBaseView_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Shows the menu at the mouse pointer, opening down and to the left.
	/// </summary>
	private void fbtnMenu_Click(object sender, EventArgs e)
	{
		contextMenu.Show(Cursor.Position, ToolStripDropDownDirection.BelowLeft);
	}

	/// <summary>
	/// Shows the panel of a checked condition item; hiding one also unchecks its condition so it
	/// stops affecting Search.
	/// </summary>
	private void menu_CheckedChanged(object sender, EventArgs e)
	{
		ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
		if (toolStripMenuItem.Tag is Panel panel)
		{
			if (toolStripMenuItem.Checked)
			{
				panel.Visible = true;
				return;
			}
			panel.Visible = false;
			if (panel.Tag is CheckBox checkBox)
			{
				checkBox.Checked = false;
			}
		}
	}

	/// <summary>
	/// Opens the new-battery flow on the main form; when it reports success, the dropdowns are
	/// refreshed and a visible result list is searched again. Errors are logged, not shown.
	/// </summary>
	private void menuAdd_Click(object sender, EventArgs e)
	{
		try
		{
			if (!fmain.OpenNewBattery())
			{
				return;
			}
			InitializeBatteryModels();
			InitializeSerialNos();
			InitializeUserIds();
			if (dgvBatteryList.Rows.Count > 0)
			{
				Search();
			}
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
	}

	private void menuEdit_Click(object sender, EventArgs e)
	{
		try
		{
			// MultiSelect is off, so the first selected cell identifies the row. An empty cell
			// makes ToString throw; the catch logs it and nothing opens.
			int index = dgvBatteryList.SelectedCells[0].RowIndex;
			string batteryModel = dgvBatteryList[BmsConst.BatteryModel, index].Value.ToString();
			string serialNo = dgvBatteryList[BmsConst.SerialNumber, index].Value.ToString();
			string userId = dgvBatteryList[BmsConst.UserID, index].Value.ToString();
			if (fmain.OpenEditBattery(batteryModel, serialNo, userId))
			{
				// Only a successful edit is broadcast to all views.
				fmain.BmsDatabaseUpdateForAll(batteryModel, serialNo);
			}
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
	}

	/// <summary>
	/// Asks for confirmation, then deletes every record matching the selected row's model and
	/// serial, passes the delete result to removeGraphData, and tells all views to update.
	/// </summary>
	private void menuDelete_Click(object sender, EventArgs e)
	{
		try
		{
			int index = dgvBatteryList.SelectedCells[0].RowIndex;
			string batteryModel = dgvBatteryList[BmsConst.BatteryModel, index].Value.ToString();
			string serialNo = dgvBatteryList[BmsConst.SerialNumber, index].Value.ToString();
			if (MessageBox.Show(Resources.DeleteFromDatabase + Environment.NewLine + batteryModel + " / " + serialNo, "Delete", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
			{
				return;
			}
			// Quotes in both values are doubled for the same reason as in Search.
			BmsDatabase.removeGraphData(BmsDatabase.DeleteRecord("BatteryModel='" + batteryModel.Replace("'", "''") + "' AND SerialNumber='" + serialNo.Replace("'", "''") + "'"));
			fmain.BmsDatabaseUpdateForAll(batteryModel, serialNo);
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
	}

	/// <summary>
	/// Runs the maintenance dialog modally; if it reports a change, every view is told to update
	/// with "*" as the model. The dialog is disposed in finally whether or not an error occurs.
	/// </summary>
	private void menuDbMainte_Click(object sender, EventArgs e)
	{
		frmDatabaseMaintenance frmDatabaseMaintenance = null;
		try
		{
			frmDatabaseMaintenance = new frmDatabaseMaintenance();
			frmDatabaseMaintenance.ShowDialog();
			if (frmDatabaseMaintenance.isUpdate)
			{
				fmain.BmsDatabaseUpdateForAll("*", "");
			}
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
		finally
		{
			frmDatabaseMaintenance?.Dispose();
		}
	}

	/// <summary>
	/// Opens the detail view for the double-clicked row, using the hidden RecordID to select the
	/// exact record.
	/// </summary>
	private void dgvBatteryList_DoubleClick(object sender, DataGridViewCellEventArgs e)
	{
		// A row index below zero means the header was double-clicked.
		if (e.RowIndex < 0)
		{
			return;
		}
		try
		{
			string batteryModel = dgvBatteryList[BmsConst.BatteryModel, e.RowIndex].Value.ToString();
			string serialNo = dgvBatteryList[BmsConst.SerialNumber, e.RowIndex].Value.ToString();
			int recordId = (int)dgvBatteryList[BmsConst.RecordID, e.RowIndex].Value;
			fmain.OpenBatteryDetailView(batteryModel, serialNo, recordId);
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
	}

	/// <summary>
	/// Remembers the column and direction the user sorted by, so the next BatteryListUpdate keeps
	/// the same order.
	/// </summary>
	private void dgvBatteryList_Sorted(object sender, EventArgs e)
	{
		listSortColName = dgvBatteryList.SortedColumn.Name;
		if (dgvBatteryList.SortOrder == SortOrder.Descending)
		{
			listSortDir = ListSortDirection.Descending;
		}
		else
		{
			listSortDir = ListSortDirection.Ascending;
		}
	}

	/// <summary>
	/// The button text is the only state for the comparison direction: it flips between AndAbove
	/// and Below, and Search compares it with Resources.AndAbove.
	/// </summary>
	private void btnBelowAndAbove_Click(object sender, EventArgs e)
	{
		FlatButton flatButton = (FlatButton)sender;
		if (flatButton.Text == Resources.AndAbove)
		{
			flatButton.Text = Resources.Below;
		}
		else
		{
			flatButton.Text = Resources.AndAbove;
		}
	}

	/// <summary>
	/// Accepts only digits and backspace; with shortcuts disabled on these boxes, pasting with the
	/// keyboard is blocked too, so the text is always digits or empty.
	/// </summary>
	private void tbox_KeyPress(object sender, KeyPressEventArgs e)
	{
		if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '\b')
		{
			e.Handled = true;
		}
	}

	/// <summary>
	/// Keeps the condition's checkbox in step with its input: typing checks it, clearing the text
	/// unchecks it.
	/// </summary>
	private void ltbox_TextChanged(object sender, EventArgs e)
	{
		LineTextBox lineTextBox = (LineTextBox)sender;
		if (lineTextBox.Tag is CheckBox checkBox)
		{
			if (string.IsNullOrEmpty(lineTextBox.Text))
			{
				checkBox.Checked = false;
			}
			else
			{
				checkBox.Checked = true;
			}
		}
	}

	/// <summary>
	/// Same checkbox sync for dropdowns; wired to both TextChanged and SelectedIndexChanged so
	/// choosing the empty entry or resetting the selection unchecks the condition.
	/// </summary>
	private void cobox_TextChanged(object sender, EventArgs e)
	{
		ComboBox comboBox = (ComboBox)sender;
		if (comboBox.Tag is CheckBox checkBox)
		{
			if (string.IsNullOrEmpty(comboBox.Text))
			{
				checkBox.Checked = false;
			}
			else
			{
				checkBox.Checked = true;
			}
		}
	}

	/// <summary>
	/// Empties the grid and restores default conditions; which panels the menu shows is left as it
	/// is.
	/// </summary>
	private void fbtnReset_Click(object sender, EventArgs e)
	{
		try
		{
			BatteryListClear();
			SearchConditionClear();
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
	}

	/// <summary>
	/// Search shows its own parsing errors; this catch only logs failures raised elsewhere, such as
	/// during the database query or grid reload.
	/// </summary>
	private void fbtnSearch_Click(object sender, EventArgs e)
	{
		try
		{
			Search();
		}
		catch (Exception ex)
		{
			TraceLog.Error("DataBaseView", ex);
		}
	}
}
