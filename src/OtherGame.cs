/*
 * Builds a list of cells that each link to another game, one per GameType from GameType_kjxxl up
 * to but not including GameType_count. InitInfo creates the cells once. BuilderGameCell fills each
 * new cell with a display name, an icon file name and a URL per platform. The cell is then
 * parented under this object and told to refresh its name and icon. Clicks are handled inside each
 * OtherGameCell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OtherGame : MonoBehaviour {
    [SerializeField]
    private OtherGameCell cellPrefab;

    /// <summary>
    /// Holds the created cells; a non-empty list tells InitInfo the work is already done.
    /// </summary>
    private List<OtherGameCell> cellList = new List<OtherGameCell>();
    public void InitInfo() {
        // Calling InitInfo again, for example each time the list is opened, adds no duplicate
        // cells.
        if(0 < cellList.Count) {
            return;
        }
        
        // Relies on the enum values between the first type and GameType_count being consecutive,
        // since each step of i++ makes one cell.
        for(GameType i = GameType.GameType_kjxxl; i < GameType.GameType_count; i++) {
            AddCell(i);
        }
    }

    private void AddCell(GameType type) {
        OtherGameCell cell = GameObject.Instantiate(cellPrefab);
        // The fields are filled before UpdateInfo, because UpdateInfo reads gamename and iconfile.
        BuilderGameCell(type, cell);
        cell.transform.SetParent(this.transform);
        // SetParent keeps world scale by default, so the local scale is reset to 1 to undo the
        // parent's scaling.
        cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        cell.UpdateInfo();
        cellList.Add(cell);
    }
    /// <summary>
    /// A type with no case here leaves the cell's fields as the prefab had them.
    /// </summary>
    public void BuilderGameCell(GameType type, OtherGameCell cell) {
        switch (type) {
            case GameType.GameType_kjxxl:
                cell.gamename = "空间想象力";
                // iconfile names a sprite under Resources/othergame/, which
                // OtherGameCell.UpdateInfo loads; several games share the name "icon".
                cell.iconfile = "icon";
                cell.url_tap = "https://tap.example/app/100003";
                cell.url_haoyou = "https://haoyou.example/a/100003.htm";
                cell.url_ios = "https://ios.example/app/id100003";
                break;
            case GameType.GameType_kjxxl2:
                cell.gamename = "空间想象力2";
                cell.iconfile = "icon";
                cell.url_tap = "https://tap.example/app/100004";
                cell.url_haoyou = "https://haoyou.example/a/100004.htm";
                cell.url_ios = "https://ios.example/app/id100004";
                break;
            case GameType.GameType_yibixiao:
                cell.gamename = "一笔消";
                cell.iconfile = "icon-9";
                cell.url_tap = "https://tap.example/app/100005";
                cell.url_haoyou = "https://haoyou.example/a/100005.htm";
                cell.url_ios = "https://ios.example/app/id100005";
                break;
            case GameType.GameType_litijihe6:
                cell.gamename = "立体几何6";
                cell.iconfile = "icon-8";
                cell.url_tap = "https://tap.example/app/100006";
                cell.url_haoyou = "https://m.haoyou.example/a/100006.htm";
                cell.url_ios = "https://ios.example/app/id100006";
                break;
            case GameType.GameType_lifangqishi:
                cell.gamename = "立方骑士";
                cell.iconfile = "icon-7";
                cell.url_tap = "https://tap.example/app/100007";
                cell.url_haoyou = "https://haoyou.example/a/100007.htm";
                cell.url_ios = "https://ios.example/app/id100007";
                break;
            case GameType.GameType_heibaidiedai:
                cell.gamename = "黑白迭代";
                cell.iconfile = "icon-6";
                cell.url_tap = "https://tap.example/app/100008";
                cell.url_haoyou = "https://haoyou.example/a/100008.htm";
                cell.url_ios = "https://ios.example/app/id100008";
                break;
            case GameType.GameType_liusemipan:
                cell.gamename = "六色谜盘";
                cell.iconfile = "icon-5";
                cell.url_tap = "https://tap.example/app/100009";
                cell.url_haoyou = "https://haoyou.example/a/100009.htm";
                cell.url_ios = "https://ios.example/app/id100009";
                break;
            case GameType.GameType_renshengzhilu:
                cell.gamename = "人生之路";
                cell.iconfile = "icon-4";
                cell.url_tap = "https://tap.example/app/100010";
                cell.url_haoyou = "https://haoyou.example/a/100010.htm";
                cell.url_ios = "https://ios.example/app/id100010";
                break;
            case GameType.GameType_fanhkuaiguiwei:
                cell.gamename = "方块归位";
                cell.iconfile = "icon-10";
                cell.url_tap = "https://tap.example/app/100011";
                cell.url_haoyou = "https://haoyou.example/a/100011.htm";
                cell.url_ios = "https://ios.example/app/id100011";
                break;
            case GameType.GameType_zhixingyingjkiu:
                cell.gamename = "智行营救";
                cell.iconfile = "icon-3";
                cell.url_tap = "https://tap.example/app/100012";
                cell.url_haoyou = "https://haoyou.example/a/100012.htm";
                cell.url_ios = "https://ios.example/app/id100012";
                break;
            case GameType.GameType_shuzimiti:
                cell.gamename = "数字谜题";
                cell.iconfile = "icon-2";
                cell.url_tap = "https://tap.example/app/100013";
                cell.url_haoyou = "https://haoyou.example/a/100013.htm";
                cell.url_ios = "https://ios.example/app/id100013";
                break;

        }
    }
}
