/*
 * A code-entry dialog for one purchase cell. Show(info, index) writes the item description and a
 * key string for that index, and the confirm button checks the typed text with
 * GlobaleData.IsVaildCDK. A valid code resets ChengJiuM's key index, grants the item by its type,
 * refreshes BuyCellUI and saves the game. An invalid code shows an error and leaves the dialog
 * open.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveadsUI : MonoBehaviour, IUIManager {
    [SerializeField]
    private Text desText;
    private Text keyText;
    private InputField inputfield;

    private BuyCellInfo buycellifo;
    private int curindex;
    public void Init() {
        Transform bgplane = transform.Find("plane").transform;
        keyText = bgplane.Find("key").GetComponent<Text>();
        Transform inputNode = bgplane.Find("inputNode").transform;
        inputfield = inputNode.Find("InputField").GetComponent<InputField>();
        Transform btnlist = bgplane.Find("btnlist").transform;
        Hide();
    }

    private void UdpateInfo() {
        // The key is looked up with curindex + 1, the same one-based value passed to IsVaildCDK.
        string key = Game.GameDataManager.ChengJiuM.GetKeyStr(curindex+1);
        keyText.text = key;
    }

    public bool IsShowIng() {
        return this.transform.gameObject.activeSelf;
    }

    public void Show() {
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        // ChengJiuM.SaveCDK runs every time the dialog opens, including through Show(info, index).
        Game.GameDataManager.ChengJiuM.SaveCDK();
    }

    public void Show(BuyCellInfo info, int index) {
        // Clears the previous entry; curindex must be set before UdpateInfo reads it.
        inputfield.text = string.Empty;
        buycellifo = info;
        curindex = index;
        string title = string.Format(info.title, info.num);
        desText.text = string.Format(LgManager.GetLgById(320), title, info.price, GlobaleData.GetQQString());
        UdpateInfo();
        Show();
    }
    public void Hide() {
        this.transform.gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start() {

    }

    public void BtnClickEvent(int nType) {
        if (nType == 0) {
            // Confirm with an empty field does nothing; any other button closes the dialog.
            if(inputfield.text == string.Empty) {
                return;
            }
        } else {
            Hide();
            return;
        }
        int nShow = 0;

        int keyindex = Game.GameDataManager.ChengJiuM.GetKeyIndex();
        string checkStr = inputfield.text;
        // Validation combines the key index from ChengJiuM with the one-based cell index.
        bool bCheck = GlobaleData.IsVaildCDK(keyindex, checkStr, curindex+1);
        if(bCheck) {
            Game.GameDataManager.ChengJiuM.ResetKeyIndex();
            string addname = string.Format(buycellifo.title, buycellifo.num);
            Game.Instance.LogTextUI.Show(string.Format(LgManager.GetLgById(321), addname),LogType.LogType_good);
            // Type 0 adds zhuanshi and type 1 adds shengwang, both by buycellifo.num; type 2
            // grants nothing here.
            if (buycellifo.type == 0) {
                Game.GameDataManager.AddZhunShi(buycellifo.num);
            } else if (buycellifo.type == 1) {
                Game.GameDataManager.AddShengWang(buycellifo.num);
            } else if (buycellifo.type == 2) {

            }
            Game.Instance.BuyCellUI.UpdateInfo();
            Game.GameDataManager.SaveGame();
        } else {
            // A non-zero value keeps the dialog open so the user can type the code again.
            nShow = -1;
            Game.Instance.LogTextUI.Show("激活码错误！", LogType.LogType_error);
        }
        
        if (nShow == 0) {
            Hide();
        }

    }
}
