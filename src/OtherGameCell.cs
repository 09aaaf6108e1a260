/*
 * One entry in the other-games list: UpdateInfo shows the name and loads the icon sprite by file
 * name, and a click opens the URL for the current platform type.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherGameCell : MonoBehaviour {
    GameType gametype;
    public string gamename;
    public string iconfile;
    public string url_tap;
    public string url_haoyou;
    public string url_ios;
    public void UpdateInfo() {
        Text nametext = this.transform.Find("name").GetComponent<Text>();
        nametext.text = gamename;

        string path = string.Format("{0}{1}", "othergame/", iconfile);
        // Loads Resources/othergame/<iconfile>; if no sprite is found, the cast yields null and
        // the image is left without a sprite.
        Sprite sp = Resources.Load(path, typeof(Sprite)) as Sprite;
        Image img = this.transform.Find("icon").GetComponent<Image>();
        img.sprite = sp;
    }

    public void ClickEvent() {
        MyPlatformType pt = Game.Instance.PlatformType;
        string url = string.Empty;
        switch (pt) {
            case MyPlatformType.Platform_Tap:
                url = url_tap;
                break;
            case MyPlatformType.Platform_Ios:
                url = url_ios;
                break;
            case MyPlatformType.Platform_haouyou:
                url = url_haoyou;
                break;
            case MyPlatformType.Platform_4399:
                url = url_tap;
                break;
        }
        // Unmatched platform types, or a chosen URL that is empty, fall back to url_tap.
        if(url == string.Empty) {
            url = url_tap;
        }
        Application.OpenURL(url);
    }
}
