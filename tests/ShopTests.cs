// Jobs 9-12: hero table, skill table, shop and equipping, in the level scene.
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityHost;
using Xunit;

/// <summary>
/// The level scene (index 3) holds the shop, the skill window and the hero. Money starts at 500,
/// and the skills are 2001 to 2004.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// Items come back in hierarchy order, so index 1 is Skill2, priced 200.
    /// </summary>
    static ShopItem2D[] Shop() => GameObject.Find("ShopContent").GetComponentsInChildren<ShopItem2D>();
    static SkillItem2D[] Owned() => GameObject.Find("SkillContent").GetComponentsInChildren<SkillItem2D>();
    /// <summary>
    /// Reads money through a new HeroInfoManager2D on its own object. The value is what that reader
    /// loads, not GameManager2D's field.
    /// </summary>
    static int SavedMoney() => new GameObject("Reader").AddComponent<HeroInfoManager2D>().GetHeroInfo().money;

    // The skill table's saved attribute for a skill, as the game reads the table.
    static string Saved(int id, string attr) => XmlManager.GetXml(ba.Bg(), ba.BH()).Cast<XmlElement>()
        .First(e => e.GetAttribute(ba.aE()) == id.ToString()).GetAttribute(attr);

    static void Reload()
    {
        // One frame after loading lets the new scene's objects start and read their tables before
        // the test looks at them.
        SceneManager.LoadScene(3);
        Host.Frame();
    }

    // Job 9
    [Fact]
    public void HeroTableIsReadAndKept()
    {
        Game.Start(3);
        var h = HeroInfoManager2D.instance.GetHeroInfo();
        Assert.Equal((200f, 100f, 20f, 10f, 1, 500), (h.hp, h.mp, h.exAtk, h.def, h.sa, h.money));
        Assert.Same(h, Hero2D.instance.hero2Dvar);
        Assert.Equal(500, GameManager2D.instance.money);
        (h.hp, h.mp, h.exAtk, h.def, h.money) = (250, 120, 25.5f, 12, 999);
        // Saving keeps the edited stats across a reload but not the money, which comes back as
        // 500. SetMoneyToXML does change the saved money, and it leaves hp as it was.
        HeroInfoManager2D.instance.SaveHeroInfoToXml();
        Reload();
        h = HeroInfoManager2D.instance.GetHeroInfo();
        Assert.Equal((250f, 120f, 25.5f, 12f, 500), (h.hp, h.mp, h.exAtk, h.def, h.money));
        HeroInfoManager2D.instance.SetMoneyToXML(77);
        Reload();
        Assert.Equal(77, GameManager2D.instance.money);
        Assert.Equal(250f, HeroInfoManager2D.instance.GetHeroInfo().hp);
    }

    // Job 10
    [Fact]
    public void SkillTableIsReadAndStatesWritten()
    {
        Game.Start(3);
        var sm = SkillManager2D.instance;
        Assert.Equal(new[] { 2001, 2002, 2003, 2004 }, sm.skillDict.Keys);
        var s = sm.GetSkillInfoById(2002);
        Assert.Equal(("Skill2", 0, 0, 20, 3, 200), (s.skillName, s._skillBuyState, s._skillLockState, s._skillConsumptionMp, s._skillCDTime, s._skillBuyMoney));
        // The setters write only to the saved table. The in-memory buy state stays 0, while each
        // written attribute differs from "0" and the other attributes and skills stay "0".
        sm.SetSkillBuyState(2002, true);
        sm.SetSKillLockState(2003, true);
        Assert.Equal(0, sm.GetSkillInfoById(2002)._skillBuyState);
        var bought = Saved(2002, ba.Bh());
        Assert.NotEqual("0", bought);
        Assert.NotEqual("0", Saved(2003, ba.BI()));
        Assert.Equal(("0", "0", "0"), (Saved(2002, ba.BI()), Saved(2003, ba.Bh()), Saved(2001, ba.Bh())));
        // Clearing the buy writes a value different from the one that buying wrote.
        sm.SetSkillBuyState(2002, false);
        Assert.NotEqual(bought, Saved(2002, ba.Bh()));
    }

    // Job 11
    [Fact]
    public void ShopSellsEachSkillOnce()
    {
        Game.Start(3);
        var items = Shop();
        Assert.Equal(new[] { "Skill1", "Skill2", "Skill3", "Skill4" }, items.Select(i => i.m_Text.text));
        Assert.Equal("GetXml00644GetXml00763GetXml0061200", items[1].price.text);
        Assert.Empty(Owned());
        // Buying Skill2 shows a white message, takes its 200 from the 500, and adds the skill to
        // the skill window.
        items[1].OnBuyClick();
        var msg = Dialogue.instance.text;
        Assert.Equal(("GetXml0068", Color.white, true), (msg.text, msg.color, msg.gameObject.activeSelf));
        Assert.Equal(300, GameManager2D.instance.money);
        Assert.Equal("Skill2", Owned().Single().txt_skillName.text);
        // A second buy of the same skill shows a red message and spends nothing.
        items[1].OnBuyClick();
        Assert.Equal(("GetXml0046", Color.red), (msg.text, msg.color));
        Assert.Equal(300, GameManager2D.instance.money);
        Assert.Single(Owned());
        // After 125 frames the message is hidden and the saved money is 300.
        Host.Frames(125);
        Assert.False(msg.gameObject.activeSelf);
        Assert.Equal(300, SavedMoney());
    }

    // Job 11 rules: too little money is refused and nothing spent; exactly the price buys
    [Fact]
    public void ShopRefusesTooLittleMoney()
    {
        Game.Start(3);
        var items = Shop();
        // With 100, the 200 skill is refused with a red message and nothing is spent. Skill1 then
        // buys with exactly 100, leaving 0 both in memory and in the saved table.
        GameManager2D.instance.money = 100;
        items[1].OnBuyClick();
        var msg = Dialogue.instance.text;
        Assert.Equal(("GetXml0014", Color.red), (msg.text, msg.color));
        Assert.Equal(100, GameManager2D.instance.money);
        Assert.Empty(Owned());
        items[0].OnBuyClick();
        Assert.Equal("GetXml0068", msg.text);
        Assert.Equal(0, GameManager2D.instance.money);
        Assert.Equal(0, SavedMoney());
    }

    // Job 11/12 rules: a saved bought and equipped skill is in the skill window and on a shortcut, and can't be bought again
    [Fact]
    public void SavedSkillIsOwnedAndEquipped()
    {
        Game.Start(3);
        var path = Path.Combine(Host.PersistentDataPath, ba.Bg() + ".xml");
        // The replace depends on the exact attribute order and spacing in the saved line. If
        // either differs, it changes nothing and the later asserts fail.
        File.WriteAllText(path, File.ReadAllText(path).Replace("aE=\"2003\" Bh=\"0\" BI=\"0\"", "aE=\"2003\" Bh=\"1\" BI=\"1\""));
        Reload();
        // After the reload, skill 2003 is owned with button text ba.aJ() and sits on shortcut 0,
        // which cannot be used. The shop refuses to sell it again and spends nothing.
        var item = Owned().Single();
        Assert.Equal(("Skill3", ba.aJ()), (item.txt_skillName.text, item.txt_btnName.text));
        var shortcuts = HeroControl2D.instance.shortcuts;
        Assert.Equal((2003, false, true), (shortcuts[0].skillId, shortcuts[0].canUse, shortcuts[1].canUse));
        Shop()[2].OnBuyClick();
        Assert.Equal("GetXml0046", Dialogue.instance.text.text);
        Assert.Equal(500, GameManager2D.instance.money);
    }

    // Job 12
    [Fact]
    public void EquipPutsSkillOnShortcutAndSaves()
    {
        Game.Start(3);
        Shop()[1].OnBuyClick();
        var item = Owned().Single();
        var shortcuts = HeroControl2D.instance.shortcuts;
        // The first click equips the skill onto shortcut 0 and marks that shortcut unusable. The
        // second click frees it, switches the button text to ba.aj(), and writes a different lock
        // value.
        item.OnLockClick();
        Assert.Equal((2002, false, true), (shortcuts[0].skillId, shortcuts[0].canUse, shortcuts[1].canUse));
        Assert.Equal(ba.aJ(), item.txt_btnName.text);
        var locked = Saved(2002, ba.BI());
        Assert.NotEqual("0", locked);
        item.OnLockClick();
        Assert.True(shortcuts[0].canUse);
        Assert.Equal(ba.aj(), item.txt_btnName.text);
        Assert.NotEqual(locked, Saved(2002, ba.BI()));
    }

    // Job 12 rule: unequipping frees that shortcut, and the next skill goes on the first free one
    [Fact]
    public void EquipFillsTheFirstFreedShortcut()
    {
        Game.Start(3);
        // 1000 is enough to buy the first three skills.
        GameManager2D.instance.money = 1000;
        foreach (var i in Shop().Take(3)) i.OnBuyClick();
        var skills = Owned();
        var shortcuts = HeroControl2D.instance.shortcuts;
        // Equips 2001 and 2002 onto shortcuts 0 and 1, unequips 2001, then equips 2003, which
        // takes the freed shortcut 0. The third shortcut stays free.
        skills[0].OnLockClick();
        skills[1].OnLockClick();
        skills[0].OnLockClick();
        skills[2].OnLockClick();
        Assert.Equal(new[] { 2003, 2002 }, shortcuts.Take(2).Select(r => r.skillId));
        Assert.Equal(new[] { false, false, true }, shortcuts.Select(r => r.canUse));
    }
}
