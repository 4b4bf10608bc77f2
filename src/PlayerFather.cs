/*
 * Runs a 2D platformer player: Update turns horizontal input into moveVec and adds scaled gravity
 * while airborne, and FixedUpdate refreshes isGround from a box overlap and then copies moveVec
 * into the Rigidbody2D velocity. LateUpdate picks an animation from moveVec unless an attack or
 * death owns it. Stats are built from string entries in playerData, scaled by level and then by
 * armor and weapon percentages. Subclasses call SetStart from their Start, fill in animation names
 * and skill costs, and override the attack and skill methods, which set isAttack and rely on
 * AttackStopTimer to clear it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

public class PlayerFather : MonoBehaviour
{
    // 2D碰撞盒大小与偏移
    public Vector2 size = new Vector2(0.8f, 0.2f);
    /// <summary>
    /// OnGround places this box at transform.position plus this offset, one unit below the pivot by
    /// default, and counts only Ground-layer colliders.
    /// </summary>
    public Vector2 pointOffset = new Vector2(0, -1);

    // 玩家资料
    public Dictionary<string, string> playerData = new Dictionary<string, string>();
    // 血量
    public int health = 1;
    // 最大血量
    public int health_max = 1;
    // 格挡几率
    public float goard = 5;
    // 蓝量
    public int blue = 100;
    // 最大蓝量
    public int blue_max = 100;
    // 击退效果
    public int roit = 5;
    // 玩家可连跳次数 
    public int jumpnum = 2;
    // 奔跑速度
    public float moveSpeed = 5.5f;
    // 技能蓝耗
    public int skillOneBlue = 10;
    public int skillTwoBlue = 20;
    public int skillThreeBlue = 30;

    /// <summary>
    /// Delay between starting the death animation and DieTimer broadcasting the result.
    /// </summary>
    protected float dieTime = 0.708f;
    /// <summary>
    /// Gravity multiplier used in Update while airborne; landing resets it to 3.5.
    /// </summary>
    private float g_scale = 3.5f;
    protected float CompensationSpeed = 2.5f;
    protected float jumpheight = 12.0f;
    /// <summary>
    /// Sound index passed to GameManager.Play when the player is hit.
    /// </summary>
    protected int hurtAS = 3;
    /// <summary>
    /// Seconds until the first voice line; after each line SpeakAudio re-rolls it to a whole number
    /// from 20 to 34.
    /// </summary>
    protected float speakTime = 5f;


    [Header("组件")]
    protected UnityArmatureComponent anim;
    /// <summary>
    /// Assigned in SetStart; FixedUpdate and Hit use it from then on.
    /// </summary>
    protected Rigidbody2D rb;
    protected CapsuleCollider2D coll;
    /// <summary>
    /// Child named CastPoint, where the double-jump particle is placed.
    /// </summary>
    protected Transform castPoint;
    /// <summary>
    /// Taken from the scene object named GameManager and used for floating tip texts and the hit
    /// flash.
    /// </summary>
    public ManagerFather roomManager;
    public PlayerMaterial Pmaterial;
    // 玩家攻击碰撞盒
    public PlayerAttack attackColl;

    /// <summary>
    /// These four are added by SetAttackColls 0.05 s after SetStart and are null before that.
    /// </summary>
    public PlayerAttack skillOneColl;

    public PlayerAttack skillTwoColl;
    
    public PlayerAttack skillThreeColl;

    public GameObject skillThreeBG;

    [Header("玩家动画名称")]
    // 玩家动画自定义区
    protected string IDLE = "";
    /// <summary>
    /// All names start empty; subclasses assign them in Start after SetStart, and ChangeAnim plays
    /// them by name.
    /// </summary>
    protected string MOVE = "";
    protected string ATTACK1 = "";
    protected string ATTACK2 = "";
    protected string SKILL1 = "";
    protected string SKILL2 = "";
    protected string SKILL3 = "";
    protected string DIE = "";
    protected string JUMP = "";
    protected string JUMP2 = "";

    [Header("标签")]
    // 地面标签
    private LayerMask ground;
    // 开关
    protected bool isMove;
    /// <summary>
    /// Set by Attack and the skills, cleared by AttackStopTimer; while set, Move, Jump and AnimAuto
    /// do nothing.
    /// </summary>
    public bool isAttack;
    public bool isDie;
    /// <summary>
    /// While true, OnGround reports false so the player keeps falling.
    /// </summary>
    protected bool isFall;
    public bool isGround;
    public bool isJump;
    public bool jumpPressed;
    protected bool isInvincible;
    /// <summary>
    /// Toggles between 0 and 1 so consecutive attacks alternate ATTACK1 and ATTACK2.
    /// </summary>
    private int attackType = 0;
    /// <summary>
    /// While true, ChangeAnim ignores every request, freezing the current animation.
    /// </summary>
    protected bool isSkill;

    [Header("参数")]
    public string player_name;
    public int level;

    // 人物属性：攻击力，经验
    public int power;
    public int exp;
    // 移动数值获取
    public float h;
    /// <summary>
    /// Desired velocity; x comes from input, y is integrated in Update and applied in FixedUpdate.
    /// </summary>
    public Vector2 moveVec;
    /// <summary>
    /// Seconds since the last voice line.
    /// </summary>
    protected float st;

    // 原地复活开关
    public bool Resurrection;

    // 背刺倍数
    public float comboMult = 1;
    /// <summary>
    /// comboNum must reach this before comboMult rises above 1.
    /// </summary>
    public float beginCombo = 5;
    public float comboNum;
    /// <summary>
    /// Countdown in seconds; when it reaches zero the whole combo resets.
    /// </summary>
    public float ctCount;
    protected float comboTime = 3;
    /// <summary>
    /// Last comboNum seen, so ComboCount can tell when the count has grown.
    /// </summary>
    public float cSave;

    private void Awake()
    {
        // Detaching keeps the player at the scene root so a parent's movement no longer carries
        // it.
        transform.parent = null;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        Move();
        // Airborne fall speed grows by gravity times 3.5 each second; with gravity -9.81 at 60 fps
        // that is about -0.57 per frame.
        if(!isGround){
            // Leaving the ground without a jump leaves only the second jump.
            if (jumpnum == 2) jumpnum = 1;
            moveVec.y += Physics2D.gravity.y * Time.deltaTime * g_scale;
        }else if(isGround && moveVec.y<=0){
            jumpnum = 2;
            isJump = false;
            moveVec.y = 0;
            g_scale = 3.5f;
        }
        
        SpeakAudio();
        SliderUpdate();
        ComboCount();
    }

    void FixedUpdate(){
        // Ground is sampled at the physics rate, while Update reads the flag every frame.
        isGround = OnGround();
        // Velocity is replaced each physics step, so any other velocity change lasts only until
        // the next step.
        rb.velocity = moveVec;
    }

    void LateUpdate()
    {
        AnimAuto();
    }
    

   
    // 加载玩家数据
    public void LoadData(bool isUpLevel = false)
    {
        // Levels above 100 are clamped and the call returns without touching stats.
        if(level>100){
            level = 100;
            return;
        }
        // Requires the keys name, startHP, startPO, upHP and upPO; a missing key or unparsable
        // number throws.
        player_name = playerData["name"];
        int bHealth = int.Parse(playerData["startHP"]);
        int bPower = int.Parse(playerData["startPO"]);
        float addHp = float.Parse(playerData["upHP"]);
        float addPo = float.Parse(playerData["upPO"]);

        // A level-up adds one step of growth to max and current health and to power, without
        // reapplying equipment.
        if (isUpLevel)
        {
            health_max += (int)addHp;
            health += (int)addHp;
            power += (int)addPo;
            return;
        }

        // Example: startHP 100, upHP 12.5, level 5 gives 100 + 12.5 × 4 = 150.
        float tempH = bHealth + (addHp*(level-1));
        float tempP = bPower + (addPo*(level-1));

        health_max = (int)tempH;
        health = (int)tempH;
        power = (int)tempP;
        // Equipment runs after the base values because its bonuses are percentages of them.
        LoadBagData();

        Debug.Log("名字"+player_name+"等级"+level+"血量"+health+"攻击力"+power+"防御力"+goard);
    }

    protected void LoadBagData()
    {
        // Armor is applied before weapon, so percentages compound: power 100 with 10% on each
        // becomes 110, then 121.
        float[] bData = null;
        if (GameManager.instance.Bag.Armor != null)
        {
            bData = GameManager.instance.Bag.Armor.Data;
        }

        UseBagData(bData);
        // Clearing bData keeps an empty weapon slot from applying the armor data a second time.
        bData = null;
        if (GameManager.instance.Bag.Weapon != null)
        {
            bData = GameManager.instance.Bag.Weapon.Data;
        }
        UseBagData(bData);
    }

    /// <summary>
    /// Needs at least four values: power percent, flat knockback, max-health percent, flat guard;
    /// health is refilled to the new max.
    /// </summary>
    void UseBagData(float[] data)
    {
        if (data != null)
        {
            power += (int)(power * data[0] / 100.0f);
            roit += (int)data[1];
            health_max += (int)(health_max * data[2] / 100.0f);
            health = health_max;
            goard += data[3];
        }
    }

    // 绑定组件与初始化
    protected void SetStart()
    {
        // Delays collider setup by 0.05 s; the attack colliders stay null until then.
        Invoke("SetAttackColls", 0.05f);
        ground = LayerMask.GetMask("Ground");
        rb = GetComponent<Rigidbody2D>();
        anim = transform.GetChild(0).GetComponent<UnityArmatureComponent>();
        coll = GetComponent<CapsuleCollider2D>();
        castPoint = this.transform.Find("CastPoint");
        roomManager = GameObject.Find("GameManager").GetComponent<ManagerFather>();
        Pmaterial = GetComponent<PlayerMaterial>();
        skillThreeBG = GameObject.Find("SkillThreeBG");
        // level and playerData must be filled before this runs.
        LoadData();
        ctCount = comboTime;
        cSave = comboNum;
    }

    void SetAttackColls(){
       // Each child must exist by these names, and every call adds another PlayerAttack component.
       attackColl = transform.Find("attackColl").gameObject.AddComponent<PlayerAttack>();
       skillOneColl = transform.Find("skillOneColl").gameObject.AddComponent<PlayerAttack>();
       skillTwoColl = transform.Find("skillTwoColl").gameObject.AddComponent<PlayerAttack>();
       skillThreeColl = transform.Find("skillThreeColl").gameObject.AddComponent<PlayerAttack>();
    }

    // 更新血条进度
    private void SliderUpdate()
    {
        // At most one level per frame: exp 250 becomes level +1 with 150, then level +1 with 50 on
        // the next frame.
        if (exp >= 100 && level<100)
        {
            level++;
            exp -= 100;
            roomManager.TipText("等级提升", new Vector4(255, 255, 255, 255), this.transform);
            LoadData(true);
        }

        // Pickups and heals may overshoot; the excess is cut here on the next frame.
        if (blue > blue_max)
        {
            blue = blue_max;
        }

        if (health >= health_max)
        {
            health = health_max;
        }
    }

    // 动画自动切换
    protected virtual void AnimAuto()
    {
        // Attacks and death own the animation until they finish.
        if (isAttack || isDie)
        {
            return;
        }

        // Running needs vertical speed exactly 0, which Update sets only on the ground.
        if (moveVec.x != 0 && moveVec.y == 0)
        {
            ChangeAnim(MOVE);
        }
        else if (moveVec.y == 0 && moveVec.x == 0)
        {
            ChangeAnim(IDLE);
        }
        else
        {
            // While rising, the jump animation started by Jump keeps playing; once falling, JUMP
            // replaces it, including after JUMP2.
            if (moveVec.y < 0)
            {
                ChangeAnim(JUMP);
            }
        }
    }

    // 动画切换
    public void ChangeAnim(string animIndex,int count = -1)
    {
        // Skipping the current animation lets AnimAuto call this every frame without restarting
        // it.
        if (animIndex == anim.animation.lastAnimationName || isSkill || isDie)
        {
            return;
        }
        else
        {
            anim.animation.Play(animIndex, count);
        }
    }

    // 背刺计算
    public void ComboCount(){
        // Any rise in comboNum refills the 3 s timer; three seconds without one resets count,
        // multiplier and saved count.
        if(ctCount<=0){
            comboNum = 0;
            ctCount = comboTime;
            comboMult = 1;
            cSave = 0;
        }
        if(comboNum>=1){
            if(comboTime>=0){
                ctCount -= Time.deltaTime;
            }

            if(comboNum>cSave){
                ctCount = comboTime;
                cSave = comboNum;
            }
        }

        if(comboNum>=beginCombo){
            // Example: comboNum 20 gives 1 + 20/200 = 1.1, i.e. 10% more damage.
            comboMult = 1+comboNum/200;
        }
    }

    // 输入
    protected void InputGame()
    {
        // J attacks, Space jumps while jumps remain, K/L/H fire skills, S drops through; h is read
        // last.
        if(Input.GetKeyDown(KeyCode.J) && !isAttack)
        {
            Attack();
        }
        if (Input.GetKeyDown(KeyCode.Space) && jumpnum >0){
            Jump();
        }
        if (Input.GetKeyDown(KeyCode.K)){
            SkillOne();
        }
        if(Input.GetKeyDown(KeyCode.L)){
            SkillTwo();
        }
        if(Input.GetKeyDown(KeyCode.H)){
            SkillThree();
        }
        if (Input.GetKeyDown(KeyCode.S)){
            Fall();
        }
        h = Input.GetAxisRaw("Horizontal");
    }

    // 移动与跳跃
    public void Move()
    {
        // Death stops horizontal motion; attacks keep the x value the attack set, which is 0.
        if (isDie)
        {
            moveVec.x = 0;
            return;
        }
        if (isAttack)
        {
            return;
        }

        // Facing is stored as the sign of localScale.x, which the skill projectiles read.
        if (h!=0) {
            if(h<0){
                transform.localScale = new Vector3(-1, 1, 1);
            }else if(h>0){
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
        moveVec.x = h * moveSpeed;
    }

    public void Jump(){
        if (isDie || isAttack)
        {
            return;
        }

        // The first jump needs ground; the second works in the air, and Update already lowers
        // jumpnum to 1 after walking off a ledge.
        if (jumpnum == 2)
        {
            if (isGround)
            {
                GameManager.instance.Play(0, 1, 1f,false);
                isJump = true;
                moveVec.y = jumpheight;
                jumpnum -= 1;
                jumpPressed = false;
                ChangeAnim(JUMP,1);
            }
        }else if(jumpnum == 1){
            // The double jump takes a particle from the pool and gives it a one-second life at the
            // cast point.
            GameObject partic = PlayPool.instance.GetFormPool(4);
            partic.transform.position = castPoint.position;
            partic.GetComponent<Particle>().liveTime = 1f;
            GameManager.instance.Play(0,1,1f,false);
            isJump = true;
            moveVec.y = jumpheight;
            jumpnum -= 1;
            jumpPressed = false;
            ChangeAnim(JUMP2,1);
        }
    }

    // 地面判断
    private bool OnGround()
    {
        // During a drop-through the ground check is bypassed entirely.
        if (isFall == true)
        {
            return false;
        }
        // This local hides the coll field; the overlap result is only tested for null.
        Collider2D coll = Physics2D.OverlapBox((Vector2)transform.position + pointOffset, size, 0f, ground);
        if (coll != null)
        {
            return true;
        }
        else
        { 
            return false;
        }
    }

    // 下落
    public void Fall()
    {
        // The player sits on the Default layer for 0.5 s, with isFall forcing airborne, then
        // returns to PlayerBody.
        gameObject.layer = LayerMask.NameToLayer("Default");
        isFall = true;
        Invoke("StopFall", 0.5f);
    }

    protected void StopFall()
    {
        isFall = false;
        gameObject.layer = LayerMask.NameToLayer("PlayerBody");
    }

    // 攻击延迟
    public virtual IEnumerator AttackStopTimer(float attackCD)
    {
        // Overlapping timers each clear isAttack, so the shortest one ends the lock.
        yield return new WaitForSeconds(attackCD);
        isAttack = false;
    }

    // 攻击碰撞盒冷却时间
    protected IEnumerator AttackTimer(Collider2D coll,float startTime,float triggerTime = 0.15f,float waitTime = 0.15f,int count = 1){
        yield return new WaitForSeconds(startTime);
        while(count>0){
            coll.enabled = true;
            yield return new WaitForSeconds(triggerTime);
            coll.enabled = false;
            yield return new WaitForSeconds(waitTime);
            count--;
        }
    }

    // 攻击相关
    public virtual void Attack()
    {
        // Picks sound 1 or 2; the isAttack check happens in the caller.
        GameManager.instance.Play(Random.Range(1, 3), 1, 0.7f, false);
        // Damage is fixed when the attack starts, using the combo multiplier of that moment.
        attackColl.SetData(AttackHurt(1), 100, 100,roit,1,0,0);
        isAttack = true;
        moveVec.x = 0;
        if (attackType == 0)
        {
            ChangeAnim(ATTACK1,1);
            attackType = 1;
        }
        else
        {
            ChangeAnim(ATTACK2,1);
            attackType = 0;
        }
    }

    /// <summary>
    /// Only locks and animates; subclasses check cost and schedule the effect.
    /// </summary>
    public virtual void SkillOne(){
        isAttack = true;
        moveVec.x = 0;
        ChangeAnim(SKILL1,1);
    }

    public virtual void SkillTwo(){
        isAttack = true;
        moveVec.x = 0;
        ChangeAnim(SKILL2,1);
    }

    public virtual void SkillThree(){
        isAttack = true;
        moveVec.x = 0;
        ChangeAnim(SKILL3,1);
    }

    // 语音
    protected void SpeakAudio()
    {
        // speakAC needs at least one clip; with an empty list the lookup at index 0 throws.
        st += Time.deltaTime;
        if (st >= speakTime)
        {
            GameManager.instance.PlayAudio(Pmaterial.speakAC[Random.Range(0,Pmaterial.speakAC.Count)], 15, false);
            st = 0;
            speakTime = Random.Range(20, 35);
        }
    }

    // 玩家受击
    public void Hit(int num,Transform tra,int force,int high,bool TrueHit = false,bool redOpen = true,bool CameraShark = true,bool PlayAudio = true)
    {
        if (isDie || isInvincible)
        {
            return;
        }
        // Guard removes goard percent of damage up to 90; above that 10% gets through. goard 5 and
        // num 40 give 38.
        if (!TrueHit)
        {

            int temp = 0;
            if (goard <= 90)
            {
                temp = (int)(((1 - (goard * 0.01f)) * num));
            }
            else
            {
                temp = (int)((0.1f) * num);
            }

            // Damage below 5 is raised to 5; goard 95 and num 40 give 4, so 5 is taken.
            if (temp >= 5)
            {
                health -= temp;

                roomManager.TipText(temp.ToString(), new Color(200, 0, 0, 255), transform);
            }
            else
            {
                health -= 5;

                roomManager.TipText("5", new Color(200, 0, 0, 255), transform);
            }
        }
        else
        {
            health -= num;
            roomManager.TipText(num.ToString(), new Color(200, 0, 0, 255), transform);
        }


        if (PlayAudio)
            GameManager.instance.Play(hurtAS, 1,1f,false);
        if (CameraShark)
        {
            GameObject.Find("Main Camera").GetComponent<CameraShakeEffect>().Trigger(0.25f, new Vector3(0.1f, 0.1f, 0));
        }
        if (redOpen) {
            roomManager.roomUI.redStar.Red();
        }
        // Knockback pushes away from the source: a source to the right pushes left.
        if (tra.position.x - transform.position.x > 0)
        {
            rb.AddForce(new Vector3(-force,high,0));
        }
        else
        {
            rb.AddForce(new Vector3(force, high, 0));
        }
        if (health <= 0)
        {
            // Revival refills health and energy once, then the flag is spent.
            if (Resurrection)
            {
                health = health_max;
                blue = blue_max;
                roomManager.TipText("原地复活", new Color(200, 0, 0, 255), transform);
                Resurrection = false;
            }
            else
            {
                // The death animation is requested before isDie is set, because ChangeAnim ignores
                // requests once isDie is true.
                ChangeAnim(DIE, 1);
                isDie = true;
                Invoke("DieTimer", dieTime);
            }
        }

    }

    // 结算
    private void DieTimer()
    {
        // Broadcasts the Victory event with false and a three-int array of zeros.
        int[] temp = new int[3];
        EventCenter.Broadcast<bool, int[]>(EventType.Victory, false, temp);
    }

    // 玩家吃东西
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (isDie)
        {
            return;
        }
        if (collision.gameObject.CompareTag("Gold"))
        {
            GameManager.instance.Save.gold += 1;
            Destroy(collision.gameObject);
            roomManager.TipText("金币+1", Color.yellow,this.transform);
            GameManager.instance.Play(1, 0,1,false);
        }
        if (collision.gameObject.CompareTag("Soda"))
        {
            blue += 30;
            GameManager.instance.Play(1, 0, 1, false);
            Destroy(collision.gameObject);
            roomManager.TipText("能量+30", new Color(0, 175 / 255f, 200 / 255f) ,this.transform);
        }
        if (collision.gameObject.CompareTag("Drug"))
        {
            GameManager.instance.Play(1, 0, 1f,false);
            // Integer quarter of max health: 150 gives 37; overshoot is clamped next frame.
            health += health_max / 4;
            Destroy(collision.gameObject);
            roomManager.TipText("血量+25%", Color.green,this.transform);
        }
        if(collision.gameObject.CompareTag("Pill")){
            GameManager.instance.Play(1,0,1f,false);
            exp += 2;
            Destroy(collision.gameObject);
            roomManager.TipText("经验+2", Color.white,this.transform);
        }
        if (collision.gameObject.CompareTag("Gold2"))
        {
            GameManager.instance.Save.gold += 5;
            Destroy(collision.gameObject);
            roomManager.TipText("金币+5", Color.yellow,this.transform);
            GameManager.instance.Play(1, 0, 1, false);
        }
        if (collision.gameObject.CompareTag("Gear"))
        {
            GameManager.instance.Save.room += 2;
            Destroy(collision.gameObject);
            roomManager.TipText("零件+2", Color.white, this.transform);
            GameManager.instance.Play(1, 0, 1, false);
        }
    }
    
    // 攻击伤害计算
    public int AttackHurt(float mult){
        // Example: power 100, mult 0.5, comboMult 1.1 gives 55, truncated.
        return (int)(power * mult * comboMult);
    }
}
