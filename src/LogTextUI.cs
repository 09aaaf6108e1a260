/*
 * Shows a short message at the front of the UI, gray for normal messages and red otherwise, and
 * hides it 2.5 seconds later through a DOTween sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LogTextUI : MonoBehaviour, IUIManager {
    private Text desText;

    public void Init() {
        desText = transform.Find("des").GetComponent<Text>();
        Hide();
    }

    public void Show(string des, LogType type) {
        desText.text = des;
        if(type == LogType.LogType_normal) {
            // Dividing by 255 scales the 0–255 channel values into Unity's 0–1 range, giving a
            // dark gray.
            desText.color = new Color(44, 44, 44, 255) / 255;
        } else {
            desText.color = GlobaleData.GetRedColor();
        }
        Show();

        string showid = "showId";
        // Killing the earlier sequence by its shared id gives each new message a full 2.5 seconds,
        // so an older timer cannot hide it early.
        DOTween.Kill(showid);
        Sequence mySequence = DOTween.Sequence();
        mySequence.AppendInterval(2.5f);
        mySequence.AppendCallback(() => {
            this.Hide();
        });
        mySequence.SetId(showid);
    }

    public void Show() {
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Hide() {
        this.transform.gameObject.SetActive(false);
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
