using DG.Tweening;
using UnityEngine;
/// <summary>
/// Attacks are driven by the value of mAnimator.spriteIndex, and one-shot actions are guarded by flags,
/// because the same spriteIndex value can repeat over several calls.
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
        mAnimator.Play(animaSprites.idleSprites, 10);
        if (mAnimator.spriteIndex == 1)
        {
            if (!playAudio)
            {
                playAudio = true;
                GameManager2D.PlaySound(atkAudio);
            }
            if (selfTrans.position.x < hero.position.x) SetDrict(1);
            else SetDrict(-1);
        }
        else if (mAnimator.spriteIndex == 3)//判断攻击时机
        {
            // The flag attackOver keeps the hit to at most one per swing, even if spriteIndex stays at 3 for
            // several calls.
            if (Ixlezo.GetDisY(hero.position, selfTrans.position) < atkRangeY && !attackOver)//攻击范围检测
            {
                Hero2D.instance.TakeDamage(atkPower);
                attackOver = true;
            }
        }
        else if (mAnimator.spriteIndex == animaSprites.idleSprites.Length - 1)//最后才启动计时器
        {
            // Both guard flags are cleared here, so the next swing can sound and hit again.
            FinishCloseAtk();
            bossState = BossState.Idle;
            playAudio = false;
            attackOver = false;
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
        mAnimator.Play(animaSprites.skill1Sprites, 10);
        if (mAnimator.spriteIndex == 1)
        {
        }
        else if (mAnimator.spriteIndex == 2)
        {
            // Flag playAudio is cleared on every spriteIndex value without a branch, so each of the values 2,
            // 5 and 7 fires once.
            if (!playAudio)
            {
                GameManager2D.PlaySound(skillAudios[0]);
                if (dis < atkRange) Hero2D.instance.TakeDamage(atkPower);
                playAudio = true;
            }
        }
        else if (mAnimator.spriteIndex == 5)
        {
            if (!playAudio)
            {
                if (dis < atkRange) Hero2D.instance.TakeDamage(atkPower);
                GameManager2D.PlaySound(skillAudios[0]);
                playAudio = true;

            }
        }
        else if (mAnimator.spriteIndex == 7)
        {
            if (!playAudio)
            {
                // The third hit has a wider reach, two more than atkRange, and deals big damage.
                if (dis < atkRange + 2) Hero2D.instance.TakeBigDamage((int)atkPower);
                GameManager2D.PlaySound(skillAudios[0]);
                playAudio = true;
            }
        }
        else if (mAnimator.spriteIndex == animaSprites.skill1Sprites.Length - 1)
        {

            bossState = BossState.Idle;
            move = false;
            isSkilling = false;
            FinishCloseAtk();
        }
        else playAudio = false;
    }
    /// <summary>
    /// 技能2
    /// </summary>
    public void Skill2()
    {
        mAnimator.Play(animaSprites.skill2Sprites, 10);
        if (mAnimator.spriteIndex == 1)
        {

        }
        else if (mAnimator.spriteIndex == 3)
        {
        }
        else if (mAnimator.spriteIndex == animaSprites.skill2Sprites.Length - 2)
        {
            // Flag move makes the laser spawn only once on the second-to-last value. It is cleared on
            // the last value.
            if (!move)
            {
                GameObject Laser = Instantiate(skillPrefabs[0], selfTrans.position, Quaternion.Euler(new Vector3(attackDir, 0, attackDir)));
                // Range is measured from the spawned laser, and a hit deals twice atkPower as big damage.
                if (Vector2.Distance(hero.position, Laser.transform.position) < atkRange + 2)
                    Hero2D.instance.TakeBigDamage((int)atkPower * 2);
                GameManager2D.PlaySound(skillAudios[0]);
                Map.instance.SetBgColor(Color.black);
                move = true;
            }
        }
        else if (mAnimator.spriteIndex == animaSprites.skill2Sprites.Length - 1)
        {
            bossState = BossState.Idle;
            move = false;
            isSkilling = false;
            FinishCloseAtk();
        }
    }
    /// <summary>
    /// 技能3
    /// </summary>
    public void Skill3()
    {
        mAnimator.Play(animaSprites.skill3Sprites, 10);
        float distanceX = hero.position.x - selfTrans.position.x;
        // Moves by the gap times deltaTime. For example, a gap of 4 at 60 fps closes about 0.067
        // units per frame, so it slows as it nears.
        selfTrans.Translate(Vector3.right * distanceX * Time.deltaTime);
        if (selfTrans.position.x < hero.position.x) SetDrict(1);
        else SetDrict(-1);
        // The flag attackOver is set by a hit and only cleared on the last value, so at most one of the
        // three hit values 2, 4 or 6 lands per cast, and a miss leaves the later values to try.
        if (mAnimator.spriteIndex == 2 || mAnimator.spriteIndex == 4 || mAnimator.spriteIndex == 6)
        {
            if (!attackOver)
            {
                if (dis < atkRange)
                {
                    Hero2D.instance.TakeBigDamage((int)atkPower);
                    attackOver = true;
                }
            }
        }
        else if (mAnimator.spriteIndex == animaSprites.skill3Sprites.Length - 1)
        {
            bossState = BossState.Idle;
            FinishCloseAtk();
            isSkilling = false;
            attackOver = false;
        }
    }
    private void ResetVelocity()
    {
        rb2d.velocity = Vector2.zero;
    }
}
