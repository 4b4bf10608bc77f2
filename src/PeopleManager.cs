/*
 * Spawns a walking character in the menu. A countdown fires first after 5 seconds and then every
 * 27 seconds: it picks a side at random, makes btn interactable, shows a random tip and
 * instantiates a player prefab under the left or right anchor. The walker gets PlayerMove to cross
 * the screen and UIFollow pointed at rec. It is destroyed after 27 seconds, the same length as the
 * interval, so each walker disappears at about the time the next one appears.
 */
using UnityEngine;
using UnityEngine.UI;
public class PeopleManager : MonoBehaviour
{
    ManagerVars vars;
    public Transform left;
    public Transform right;
    public RectTransform rec;
    public Button btn;
    public Text tip;
    float GenerateTime = 5;
    string[] tips = new string[]
    {
        "点击气泡送你小金币噢",
        "酒吧饮料很好喝，可惜只能生效一局呢",
        "小黑研究室的道具需要在商城转盘中抽取噢",
        "听说打败了训练人偶，会有彩蛋呢",
        "等级有尽头吗？不，猪猪公寓没有终点！",
        "开发者目前：工作未定，资金不足，头发暂无",
        "真的有人见过一百头母猪排队掉进水里吗？",
        "猪悠悠正在骑电瓶车赶来的路上",
        "男人要肾好，就要喝肾宝",
        "不会真的有猪被地图里的的机关打败吧？",
        "听说楼下的歪脖子树昨天又救了一只猪",
        "有没有人想听听棠诗三百首？",
        "最好的朋友就在身边，最爱的人就在对面",
        "人生没有彩排，每一天都是现场直播",
        "多读书，多看报，少吃零食，多睡觉！",
        "听说猪咖喱的父亲是卖猪肉的",
        "猪一飞居然是高铁狂魔......",
        "要不要试试切腹自尽?",
        "是弹一闪厉害一点还是如来神掌更厉害一点",
        "呼伦贝尔大草原我来啦",
        "猪益达哪里来的那么多优惠卷？",
        "眩晕可以有效阻止辣椒爆炸噢",
        "不要说脏话，小心猪文明",
        "吕氏春秋我有了，女朋友在哪领？",
        "保护小小猪，是我们每只猪猪的责任",
        "猪益达是公寓最有种的猪",
        "猪生不就是起起落落，落落落落吗？",
        "猪神奇配上爱情椅才是真正的天魔覆灭",
        "猪貂蝉的手机密码究竟是什么？",
        "到底是多无聊的人才听猪小咸的节目",
        "没有猪益达在的厕所仿佛少了点什么",
        "爱粉不易，真心为你，一勺不够，两勺打底",
        "猪一飞做的饭里有毒...",
        "对于猪咖喱来说，回蓝就等于回血",
        "余山上都是蛇，那黄山上岂不都是色狼？",
        "传闻有一个盒子可以打开异次元通道",
        "如果你找不到猪益达，发个红包就好了",
        "其实我觉得猪海棠装修的房子还不错",
        "我们来玩成语接龙吧，我先来，为所欲为",
        "不会跳舞？速成雷字舞了解一下",
        "让我装修，厕所一定要开两扇门",
    };
    void Start()
    {
        vars = ManagerVars.GetManagerVars();
    }
    private void Update()
    {
        GeneratePeople();
    }
    public void GeneratePeople()
    {
        // For example, spawns happen at about 5, 32 and 59 seconds after the scene starts.
        GenerateTime -= Time.deltaTime;
        if (GenerateTime <= 0)
        {
            
            int n = Random.Range(0, 2);
            btn.interactable = true;
            // The integer upper bound is exclusive, so any index from 0 to tips.Length - 1 can be
            // picked.
            tip.text = tips[Random.Range(0, tips.Length)];
            if (n == 0)
            {
                GameObject player = Instantiate(Resources.Load("Player/"+GameManager.instance.PlayerIntToString(-1)) as GameObject, left);
                player.AddComponent<PlayerMove>();
                player.AddComponent<UIFollow>().recTransform = rec;
            Destroy(player,27);
            }
            else
            {
                GameObject player = Instantiate(Resources.Load("Player/" + GameManager.instance.PlayerIntToString(-1)) as GameObject, right);
                // toRight is set right after AddComponent, before PlayerMove's Start runs, so the
                // mirroring in Start takes effect.
                player.AddComponent<PlayerMove>().toRight = false;
                player.AddComponent<UIFollow>().recTransform = rec;
                Destroy(player,27);
            }
            // GenerateTime is reset to 27 only after a spawn, so every spawn starts a new
            // 27-second wait.
            GenerateTime = 27;
        }
    }
}
