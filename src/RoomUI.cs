using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room's interface: holds the level's dialogue and the hurt overlay, shows tips and the hero's
/// state, and starts the next endless floor.
/// </summary>
public class RoomUI : MonoBehaviour
{
    public SpeakUI speakUI;
    public RedStar redStar;
    ManagerFather roomManager;
    Text stateText;
    Text tipText;

    private void Awake()
    {
        // 对话框可能是隐藏的，所以包括未激活的物体
        speakUI = GetComponentInChildren<SpeakUI>(true);
        redStar = GetComponentInChildren<RedStar>(true);
        stateText = transform.Find("StateText").GetComponent<Text>();
        tipText = transform.Find("TipText").GetComponent<Text>();
    }

    private void Start()
    {
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
    }

    private void Update()
    {
        PlayerFather p = roomManager.player;
        if (p == null) return;
        stateText.text = string.Format("生命：{0}/{1}\n能量：{2}/{3}\n等级：{4}\n层数：{5}", p.health, p.health_max, p.blue, p.blue_max, p.level, roomManager.roomLevel);
    }

    public void SetTip(string text)
    {
        Debug.Log("提示：" + text);
        tipText.text = text;
    }

    /// <summary>
    /// 进入无尽模式的下一层
    /// </summary>
    public void NextGame()
    {
        roomManager.roomLevel++;
        roomManager.NextRoom();
    }
}
