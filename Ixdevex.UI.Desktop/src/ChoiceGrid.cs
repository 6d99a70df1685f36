/*
 * Shows Choice objects in a grid whose six value columns start hidden and are revealed and titled
 * through SetHeader. ClearHeaders hides them again. A clickable image column raises ChoiceSelected
 * for one row, while the hidden Selected check-box column lets SelectedChoices gather every ticked
 * row as its Choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
  public partial class ChoiceGrid : PContainer
  {
    string selectImageKey = null;
    
    public ChoiceGrid()
    {
      InitializeComponent();
    }

    internal void SetHeader(int order, string header)
    {
      // Orders are zero-based: order 2 builds "Value3". Only orders 0 to 5 match a column, and any
      // other order changes nothing.
      string colName = "Value" + (order + 1).ToString();
      foreach (DataGridViewColumn aCol in ixdevexGrid.Columns)
        if (aCol.DataPropertyName == colName)
        {
          aCol.HeaderText = header;
          aCol.Visible = true;
          break;
        }
    }

    internal void ClearHeaders()
    {
      foreach (DataGridViewColumn aCol in ixdevexGrid.Columns)
        if (aCol.DataPropertyName.StartsWith("Value")) aCol.Visible = false;
    }

    internal bool SelectVisible
    {
      get { return imgColSelect.Visible; }
      set { imgColSelect.Visible = value; }
    }

    internal bool SelectedVisible
    {
      get { return chkColSelected.Visible; }
      set { chkColSelected.Visible = value; }
    }

    internal string SelectImageKey
    {
      get { return selectImageKey; }
      set
      {
        selectImageKey = value;
        // The image is looked up by this key in the image list shared through PWindow.
        imgColSelect.Image = PWindow.StandardImageList.Images[selectImageKey];
      }
    }
    
    internal void SetSelectOperation(string name)
    {
      imgColSelect.HeaderText = name;
      SelectImageKey = name;
    }

    internal List<Choice> SelectedChoices()
    {
      List<Choice> chosenObjects = new List<Choice>();
      DataGridViewRowCollection rows = this.ixdevexGrid.Rows;
      for (int i = 0; i < rows.Count; i++ )
      {
        // Reads the bound Selected value by column name, whether or not that column is shown.
        DataGridViewCell aCell = rows[i].Cells["chkColSelected"];
        if ((bool)aCell.Value)
          chosenObjects.Add((Choice)this.ixdevexGrid.GetRowObject(i));
      }
      return chosenObjects;
    }

    private void ixdevexGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
    {
      // RowIndex is -1 for the header row, so clicking the column header raises nothing.
      if ( this.ixdevexGrid.Columns[e.ColumnIndex].Name == "imgColSelect"
        && e.RowIndex >= 0)
      {
        Choice selected = 
          (Choice) this.ixdevexGrid.GetRowObject(e.RowIndex);
        if ( ChoiceSelected != null ) 
          ChoiceSelected(this,new PersistentEventArgs(selected));
      }
    }

    public event PersistentEventHandler ChoiceSelected;
  }
}
