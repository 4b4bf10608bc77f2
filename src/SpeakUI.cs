/*
 * Dialogue box that pauses the game while it is shown and moves to the next script line on any key
 * press. Start reads the script number and two stop indices from GameManager. Reaching sd1 hides
 * the box and resumes play. After Active sets sd1 to sd2, the next stretch runs to sd2, where the
 * box is destroyed and a victory event is broadcast with the rewards.
 */
using UnityEngine;
using UnityEngine.UI;

//2022.1.14 剧情台词系统
public class SpeakUI : MonoBehaviour
{
    ManagerFather roomManager;
    float waitTime = 1;
    Text speakText;
    Text tipSpeakText;
    int scriptNum = 1;
    ScriptData scriptData;
    public string[] script;
    public int sdNum;
    public int sd1;
    public int sd2;

    public virtual void Start()
    {
        scriptNum = GameManager.instance.ScriptIndex[0];
        sd1 = GameManager.instance.ScriptIndex[1];
        sd2 = GameManager.instance.ScriptIndex[2];

        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        speakText = transform.Find("SpeakText").GetComponent<Text>();
        scriptData = GetComponent<ScriptData>();
        tipSpeakText = transform.Find("TipSpeakText").GetComponent<Text>();

        //先读取第一段台词
        script = scriptData.GetScript(scriptNum);
        speakText.text = script[sdNum];
    }
    public virtual void Update()
    {
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            return;
        }
        //2022.2.13 保证只有出现对话框的时候游戏暂停
        if(gameObject.activeSelf)
        Time.timeScale = 0;//游戏暂停
        //终止对话条件
        if (sdNum == sd2)
        {
            Time.timeScale = 1;//游戏继续
            // The first reward is 50 the first time a chapter is cleared and 5 to 10 otherwise.
            // The other two rewards are 2 to 5 and 5 to 10.
            int[] effNum = new int[] { SaveLevel(), Random.Range(2, 6), Random.Range(5, 11) };
            Destroy(gameObject);
            //抛出胜利事件
            EventCenter.Broadcast(EventType.Victory, true, effNum);
        }

        //简化2022.2.12 点击触发对话
        if(Input.anyKeyDown)
        {
            Speak(sd1);
        }
    }

    public void Speak(int num)//num是触发的句数
    {
        // The index advances before the lookup, so the script needs an entry at every index up to
        // sd2.
        sdNum += 1;
        if (sdNum == num)
        {
            gameObject.SetActive(false);
            Time.timeScale = 1;//游戏继续
        }
        speakText.text = script[sdNum];
    }

    public void Active()
    {
        gameObject.SetActive(true);
        sd1 = sd2;
    }

    public int SaveLevel()
    {
        int index = (int)GameManager.SceneIndex;
        // Clearing an unlocked chapter (state 1) marks it as cleared (state 2) and unlocks the
        // next chapter.
        if (GameManager.instance.savePlayer.ChooseLevel[index] == 1)
        {
            GameManager.instance.savePlayer.ChooseLevel[index] = 2;
            GameManager.instance.savePlayer.ChooseLevel[index + 1] = 1;
            GameManager.instance.ForeverSave("savePlayer");
            return 50;
            
        }
        return Random.Range(5, 11);
    }
}
