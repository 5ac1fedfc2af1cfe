/*
 * Feeds the more-games TableView from MoreGameDataSource's list and handles the panel's buttons.
 * Start registers this object as the table's data source. The table then asks for the row count, a
 * fixed row height and cells. Cells are reused when the table has one spare; otherwise a new cell
 * is instantiated and its enter button wired. Awake switches the header text to English when the
 * language check returns 0.
 */
using System;
using Tacticsoft;
using UnityEngine;
 
 
public class MoreGameTableViewController : MonoBehaviour, ITableViewDataSource
{
    public MoreGameCell m_cellPrefab;
    public TableView m_tableView;

    public GameObject moreGameUI; 

    /// <summary>
    /// Only used to name new instances; for example, the third cell created is
    /// "MoreGameCellInstance_3".
    /// </summary>
    private int m_numInstancesCreated = 0;

    private void Awake()
    {
        // Passing true includes inactive children, so the header is found even while the panel is
        // hidden.
        foreach (Transform go in moreGameUI.transform.GetComponentsInChildren<Transform>(true))
        {
            if (go.gameObject.name == "HeadTitle" && Common.instance.isChineseLanguge() == 0)
            {
                go.GetChild(0).gameObject.GetComponent<UnityEngine.UI.Text>().text = "More Games";
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        m_tableView.dataSource = this;
    }
     
    public void ShowMoreGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenbetix.crazyplus");
    }

    public void CloseMoreGame()
    {
        moreGameUI.SetActive(false);
    }

    public void EnterButtonOnClick(GameObject sender)
    {
        // Expects the button to be a direct child of the cell; the handler only logs the app id.
        var clickedCell = sender.transform.parent.gameObject.GetComponent<MoreGameCell>();
        Debug.LogFormat("--on clicked {0}", clickedCell.appid);
    }

    public int GetNumberOfRowsForTableView(Tacticsoft.TableView tableView)
    {
        return MoreGameDataSource.instance.cellList.Count;
    }

    public float GetHeightForRowInTableView(TableView tableView, int row)
    {
        // Every row has the prefab's height.
        return (this.m_cellPrefab.transform as RectTransform).rect.height;
    }

    public TableViewCell GetCellForRowInTableView(TableView tableView, int row)
    {
        //检查tableView中是否已经存在指定的cell, 如果已经存在, 则直接返回. 否则创建一个cell  
        MoreGameCell cell = tableView.GetReusableCell(m_cellPrefab.reuseIdentifier)
            as MoreGameCell;
        if (cell == null)
        {
            cell = UnityEngine.Object.Instantiate(m_cellPrefab);
            cell.name = "MoreGameCellInstance_" + (++m_numInstancesCreated);

            var btn = cell.enterButton;
            // The listener is added only when a cell is created, so reused cells do not collect
            // duplicate listeners.
            btn.onClick.AddListener(()=> { EnterButtonOnClick(btn.gameObject); });
        }

        // A row past the end of the list leaves the cell showing whatever it showed before.
        if (row < MoreGameDataSource.instance.cellList.Count)
        {
            var cellInfo = (MoreGameCellInfo)MoreGameDataSource.instance.cellList[row];
            cell.SetCellInfo(row, cellInfo);
        }
        return cell;
    }

    public void TableViewCellVisibilityChanged(int row, bool isVisible)
    {
        if (isVisible)
        {
            // The cast assumes every visible cell is a MoreGameCell.
            var testCell = (MoreGameCell)m_tableView.GetCellAtRow(row);
            testCell.NotifyBecameVisible();
        }
    }
}
