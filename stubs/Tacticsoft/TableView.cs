// Stand-in for Tacticsoft's TableView: once a data source is set it asks the row count, then a cell
// for each row, and stacks the cells under itself by the heights the data source gives.
using System.Collections.Generic;
using UnityEngine;

namespace Tacticsoft
{
	public interface ITableViewDataSource
	{
		int GetNumberOfRowsForTableView(TableView tableView);
		float GetHeightForRowInTableView(TableView tableView, int row);
		TableViewCell GetCellForRowInTableView(TableView tableView, int row);
	}

	public class TableViewCell : MonoBehaviour
	{
		public virtual string reuseIdentifier { get { return GetType().Name; } }
	}

	public class TableView : MonoBehaviour
	{
		ITableViewDataSource source;
		List<TableViewCell> cells = new List<TableViewCell>();

		public ITableViewDataSource dataSource
		{
			get { return source; }
			set
			{
				source = value;
				cells.Clear();
				float y = 0f;
				for (int row = 0; row < source.GetNumberOfRowsForTableView(this); row++)
				{
					var cell = source.GetCellForRowInTableView(this, row);
					cell.transform.SetParent(transform, false);
					cell.transform.localPosition = new Vector3(0f, y, 0f);
					y -= source.GetHeightForRowInTableView(this, row);
					cells.Add(cell);
				}
			}
		}

		public TableViewCell GetReusableCell(string reuseIdentifier) { return null; }
		public TableViewCell GetCellAtRow(int row) { return cells[row]; }
	}
}
