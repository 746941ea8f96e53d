using DG.Tweening;
using UnityEngine;
/// <summary>
/// Attacks are driven by the value of me.barTime, and one-shot actions are guarded by flags,
/// because the same barTime value can repeat over several calls.
/// </summary>
public class HouZiAI2D : Boss
{
    private enum SkillState
    {
        First,
        Second,
        Third
    }

    bool isSkilling;

    SkillState skillState;

    public override void OnAtk()
    {
        base.OnAtk();
        // The value 1 turns the boss toward the hero and plays the sound once, 3 checks the hit,
        // and the last value resets state.
        me.Play(mA.A, 10);
        if (me.barTime == 1)
        {
            if (!A)
            {
                A = true;
                GameManager2D.PlaySound(my);
            }
            if (hk.position.x < he.position.x) SetDrict(1);
            else SetDrict(-1);
        }
        else if (me.barTime == 3)//判断攻击时机
        {
            // The flag l keeps the hit to at most one per swing, even if barTime stays at 3 for
            // several calls.
            if (Ixlezo.GetDisY(he.position, hk.position) < hd && !l)//攻击范围检测
            {
                Hero2D.A.TakeDamage(i);
                l = true;
            }
        }
        else if (me.barTime == mA.A.Length - 1)//最后才启动计时器
        {
            // Both guard flags are cleared here, so the next swing can sound and hit again.
            FinishCloseAtk();
            mF = BossState.A;
            A = false;
            l = false;
        }
    }
    public override void OnSkill()
    {
        base.OnSkill();
        // A skill is only chosen when none is running, so the same skill continues on later calls
        // until its last value clears isSkilling.
        if (!isSkilling)
        {
            // The integer Random.Range excludes its upper bound, so key is 0, 1 or 2, one value
            // per skill.
            int key = Random.Range(0, 3);
            if (key == 0) skillState = SkillState.First;
            else if (key == 1) skillState = SkillState.Second;
            else skillState = SkillState.Third;
            print(key);
            isSkilling = true;
        }
        switch (skillState)
        {
            case SkillState.First:
                Skill1();
                break;
            case SkillState.Second:
                Skill2();
                break;
            case SkillState.Third:
                Skill3();
                break;
        }
    }
    /// <summary>
    /// 技能1
    /// </summary>
    public void Skill1()
    {
        me.Play(mA.G, 10);
        float distanceX = he.position.x - hk.position.x;
        if (me.barTime == 1)
        {
        }
        else if (me.barTime == 2)
        {
            // Flag A is cleared on every barTime value without a branch, so each of the values 2,
            // 5 and 7 fires once.
            if (!A)
            {
                GameManager2D.PlaySound(mB[0]);
                if (hh < hi) Hero2D.A.TakeDamage(i);
                A = true;
            }
        }
        else if (me.barTime == 5)
        {
            if (!A)
            {
                if (hh < hi) Hero2D.A.TakeDamage(i);
                GameManager2D.PlaySound(mB[0]);
                A = true;

            }
        }
        else if (me.barTime == 7)
        {
            if (!A)
            {
                // The third hit has a wider reach, two more than hi, and deals big damage.
                if (hh < hi + 2) Hero2D.A.TakeBigDamage((int)i);
                GameManager2D.PlaySound(mB[0]);
                A = true;
            }
        }
        else if (me.barTime == mA.G.Length - 1)
        {

            mF = BossState.A;
            D = false;
            isSkilling = false;
            FinishCloseAtk();
        }
        else A = false;
    }
    /// <summary>
    /// 技能2
    /// </summary>
    public void Skill2()
    {
        me.Play(mA.g, 10);
        if (me.barTime == 1)
        {

        }
        else if (me.barTime == 3)
        {
        }
        else if (me.barTime == mA.g.Length - 2)
        {
            // Flag D makes the laser spawn only once on the second-to-last value. It is cleared on
            // the last value.
            if (!D)
            {
                GameObject Laser = Instantiate(hl[0], hk.position, Quaternion.Euler(new Vector3(H, 0, H))) as GameObject;
                // Range is measured from the spawned laser, and a hit deals twice i as big damage.
                if (Vector2.Distance(he.position, Laser.transform.position) < hi + 2)
                    Hero2D.A.TakeBigDamage((int)i * 2);
                GameManager2D.PlaySound(mB[0]);
                Map.A.SetBgColor(Color.black);
                D = true;
            }
        }
        else if (me.barTime == mA.g.Length - 1)
        {
            mF = BossState.A;
            D = false;
            isSkilling = false;
            FinishCloseAtk();
        }
    }
    /// <summary>
    /// 技能3
    /// </summary>
    public void Skill3()
    {
        me.Play(mA.H, 10);
        float distanceX = he.position.x - hk.position.x;
        // Moves by the gap times deltaTime. For example, a gap of 4 at 60 fps closes about 0.067
        // units per frame, so it slows as it nears.
        hk.Translate(Vector3.right * distanceX * Time.deltaTime);
        if (hk.position.x < he.position.x) SetDrict(1);
        else SetDrict(-1);
        // The flag l is only cleared on the last value, so at most one of the three hit values 2,
        // 4 or 6 lands per cast.
        if (me.barTime == 2 || me.barTime == 4 || me.barTime == 6)
        {
            if (!l)
            {
                if (hh < hi) Hero2D.A.TakeBigDamage((int)i);
                l = true;
            }
        }
        else if (me.barTime == mA.H.Length - 1)
        {
            mF = BossState.A;
            FinishCloseAtk();
            isSkilling = false;
            l = false;
        }
    }
    private void ResetVelocity()
    {
        mc.velocity = Vector2.zero;
    }
}
