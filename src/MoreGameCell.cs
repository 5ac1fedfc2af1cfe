/*
 * One row of the more-games table. SetCellInfo copies a MoreGameCellInfo into the row's texts,
 * number, app id and icon.
 */
using Tacticsoft;
using UnityEngine;
using UnityEngine.UI; 

public class MoreGameCell : TableViewCell
{ 
    public Text titleText;
    public Text subTitleText;
    public Image iconImage;
    public Button enterButton;
    public Text numberText;

    public string appid; 
    private MoreGameCellInfo assigned;

    public void SetCellInfo(int row, MoreGameCellInfo cellInfo)
    { 
        // Compared by reference, so a reused cell is rebound only when it receives a different
        // info object.
        if(assigned != cellInfo)
        {
            titleText.text = cellInfo.title;
            subTitleText.text = cellInfo.subTitle;
            if (Common.instance.isChineseLanguge() == 0)
            {
                enterButton.transform.GetChild(0).GetComponent<Text>().text = "Enter";
            }
            appid = cellInfo.appid; 
            // row is zero-based, so row 0 shows "1".
            numberText.text = (row + 1).ToString(); 

            // Each rebind builds a new sprite that covers the whole texture, with a centred pivot.
            iconImage.sprite = Sprite.Create(cellInfo.tex, new Rect(0, 0, cellInfo.tex.width, cellInfo.tex.height), new Vector2(0.5f, 0.5f));
            assigned=cellInfo;
        }
    }

    public void NotifyBecameVisible()
    {
    }
}
