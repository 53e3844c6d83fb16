/*
 * Checks scoring on fail and clear, shop purchases of upgrades and items, and the player profile
 * kept in PlayerPrefs, by driving the game through text commands. Each test seeds saved values
 * with Saved before calling Play or Start, and several call Play a second time to check what was
 * written back. OpenShop and Buy wrap the key press and snap-list selection that the shop tests
 * repeat, and Buy returns the shop status line so that successes and refusals can be checked by
 * text.
 */
using UnityEngine;
using Xunit;

/// <summary>Scores and cash, the shop, and the saved player profile.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Presses Escape and waits three frames before any shop control is clicked.
    /// </summary>
    static void OpenShop()
    {
        Do("press Escape");
        Frames(3);
    }

    /// <summary>
    /// Selects the entry at index in the named snap list, presses Buy Now and returns the shop's
    /// status text, such as "Done!" or a refusal message.
    /// </summary>
    static string Buy(string list, int index)
    {
        Do("set " + list + " ScrollRectSnap index " + index);
        Do("click Shop ShopProducts BuyNow");
        return Get<ShopProducts>("Shop").statusText.text;
    }

    static WeaponBehavior Gun(string name) { return Get<WeaponBehavior>(name); }

    [Fact]
    public void AFailScoresAndPaysCashThatIsKept()
    {
        Saved("GameCash", 100f);
        Play();
        Do("click VRInput VRInput ToggleNextWeapon");
        Do("set FPSPlayer Transform position 26,0,0");
        // Three shots in the guard's body, one in its head that kills it, one that misses.
        foreach (string aim in new[] { "0,90,0", "0,90,0", "0,90,0", "-4,90,0", "0,0,0" })
        {
            Do("set MainCamera Transform eulerAngles " + aim);
            Do("press Mouse0");
            Run(0.3f);
        }
        // Ammo left after the five shots, and the guard's gun is gone with the guard.
        Assert.Equal("25/90", GUIUpdatePlayMode.instance.txt_ammo.text);
        Assert.False(Active("GuardGun"));
        GameScores scores = GameScores.instance;
        Do("click LevelControl LevelControl GameStatusChange Failed");
        // Accuracy is hits over shots: four of the five shots land, so 4 / 5 = 80.00%, and the
        // shot aimed at 0,0,0 is the miss.
        Assert.Equal(new[] { "1", "1", "80.00%", "00:02", "01" }, new[] { scores.FailedkillsText.text,
            scores.FailedheadshotsText.text, scores.FailedAccuracyText.text, scores.FailedTimeText.text, scores.FailedMissionText.text });
        // Cash starts at the 100 saved and ends at 204, so the fail adds 104; the second Play
        // checks that the total was stored, not just held in memory.
        Assert.Equal(204f, scores.cash);
        Assert.Equal("204", scores.PasueCashText.text);
        Play();
        Assert.Equal(204f, GameScores.instance.cash);
    }

    [Fact]
    public void NothingFiredGivesNoAccuracyAndNoCash()
    {
        Play(4);
        // The guard is killed by a direct damage call, so no shot is fired; accuracy must read
        // 0.00% and no cash is paid.
        Do("click Guard CharacterDamage ApplyDamage 100");
        Do("click LevelControl LevelControl GameStatusChange Clear");
        Assert.Equal("1", GameScores.instance.CompletekillsText.text);
        Assert.Equal("0.00%", GameScores.instance.CompleteAccuracyText.text);
        Assert.Equal("03", GameScores.instance.CompleteMissionText.text);
        Assert.Equal(0f, GameScores.instance.cash);
    }

    /// <summary>
    /// The fraction of a second is dropped (59.99 gives 00:59, 125.7 gives 02:05) and minutes are
    /// not capped at two digits, so 6000 s reads 100:00.
    /// </summary>
    [Theory]
    [InlineData(0f, "00:00")]
    [InlineData(59.99f, "00:59")]
    [InlineData(125.7f, "02:05")]
    [InlineData(6000f, "100:00")]
    public void TimeStrings(float seconds, string text)
    {
        Play();
        Assert.Equal(text, LevelControl.instance.GetTimeString(seconds));
    }

    [Fact]
    public void UpgradesRaiseTheGunsAndThePrices()
    {
        Saved("GameCash", 1000f);
        Play();
        OpenShop();
        ShopLockManager locks = ShopLockManager.instance;
        Assert.Equal("100", locks.upgradesPrice[0].text);
        Assert.Equal("Done!", Buy("UpgradesList", 0));
        Assert.Equal(70f, Gun("Knife").damage);
        // A bought level raises the shown price: the knife's first level cost 100 and the next
        // shows 200.
        Assert.Equal("200", locks.upgradesPrice[0].text);
        Buy("UpgradesList", 1);
        Assert.Equal(20, Gun("Sniper").bulletsPerClip);
        Assert.Equal(20, Gun("Sniper").bulletsToReload);
        Buy("UpgradesList", 2);
        Assert.Equal(60, Gun("MP5").bulletsPerClip);
        // Three first-level upgrades cost 100, 150 and 120, leaving 630, and the same sum must
        // already be in PlayerPrefs.
        Assert.Equal(1000f - 100 - 150 - 120, GameScores.instance.cash);
        Assert.Equal(1000f - 100 - 150 - 120, PlayerPrefs.GetFloat("GameCash"));

        // Switching tabs swaps both the active panel and the background sprite; BundleSwitch true
        // shows the bundle panel and hides its button.
        Do("click Shop ShopLockManager itemsSwitch");
        Assert.True(Active("items") && !Active("upgrades"));
        Assert.Equal("itemsSprite", locks.shopBG.sprite.name);
        Do("click Shop ShopLockManager BundleSwitch true");
        Assert.True(Active("Bundle") && !Active("BundleButton"));
    }

    [Fact]
    public void FullUpgradesAndTooLittleCashAreRefused()
    {
        Saved("GameCash", 1000f);
        // A saved knife damage of 175 counts as the top level, so its price reads Max Levels and
        // buying it leaves cash at 1000; a saved clip level of 0 shows price 0 for index 2.
        Saved("Weapon1Damage", 175f);
        Saved("Weapon4BulletsPerClip", 0);
        Play();
        OpenShop();
        ShopLockManager locks = ShopLockManager.instance;
        Assert.Equal("Max Levels", locks.upgradesPrice[0].text);
        Assert.Equal("0", locks.upgradesPrice[2].text);
        Assert.Equal("Fully upgraded!", Buy("UpgradesList", 0));
        Assert.Equal(1000f, GameScores.instance.cash);
        // With 10 cash each purchase is refused through the coins dialog, which shows the cash
        // held, and the sniper keeps its 10-round clip.
        GameScores.instance.cash = 10;
        Buy("UpgradesList", 1);
        Assert.True(Active("CoinsDialog"));
        Assert.Equal("10", Get<ShopProducts>("Shop").BuyCoinsDialogText.text);
        Assert.Equal(10, Gun("Sniper").bulletsPerClip);
        Do("deactivate CoinsDialog");
        Do("click Shop ShopLockManager itemsSwitch");
        Buy("ItemsList", 0);
        Assert.True(Active("CoinsDialog"));
        Do("deactivate CoinsDialog");
        Do("click Shop ShopProducts HealthRecoveryPurchased");
        Assert.True(Active("CoinsDialog"));
    }

    [Fact]
    public void ItemsHealAndLoadTheGunInHand()
    {
        Saved("GameCash", 2000f);
        Play();
        OpenShop();
        Do("click Shop ShopLockManager itemsSwitch");
        Buy("ItemsList", 0);
        Assert.Equal(4000f, Player.hitPoints);
        // Ammo items need a matching gun in hand; this refusal charges nothing, so cash is still
        // 2000 - 500 = 1500 after the 500 heal.
        Assert.Equal("Can't buy for this weapon!", Buy("ItemsList", 3));
        Assert.Equal(1500f, GameScores.instance.cash);
        Do("click Weapons PlayerWeapons SelectWeapon 5 true");
        Assert.Equal("Done!", Buy("ItemsList", 3));
        Assert.Equal(120, Gun("AK47").ammo);
        Buy("ItemsList", 4);
        Assert.Equal(180, Gun("AK47").ammo);
        Buy("ItemsList", 5);
        Assert.Equal(20f, PlayerProfile.instance.barrelBullets);
        // Final cash is 2000 - 500 - 100 - 180 - 150 = 1070, from the heal, two ammo packs and the
        // barrel item.
        Assert.Equal(2000f - 500 - 100 - 180 - 150, GameScores.instance.cash);
    }

    [Fact]
    public void WithoutAGunTagTheShopTakesTheCameraKicksWeapons()
    {
        Saved("GameCash", 2000f);
        Start(2);
        // With the Weapons object untagged, the shop must still find the gun in hand after
        // standupEnded, and the AK47 ammo purchase must succeed.
        Do("set Weapons GameObject tag Untagged");
        Run(0.1f);
        Do("click GameStart GameStartManger standupEnded");
        Do("click Weapons PlayerWeapons SelectWeapon 5 true");
        OpenShop();
        Do("click Shop ShopLockManager itemsSwitch");
        Assert.Equal("Done!", Buy("ItemsList", 3));
    }

    [Fact]
    public void TheProfileLoadsAtStartAndIsSavedOnFail()
    {
        Saved("Weapon5Ammo", 77);
        Saved("LastWeaponIndex", 5);
        Saved("PlayerHealth", 2500f);
        Play();
        Assert.Equal(77, Gun("AK47").ammo);
        Assert.Equal(2500f, Player.hitPoints);
        Assert.Equal(5, GameReferences.instance.playerWeapons.currentWeapon);
        // Changed after loading, these values must reach PlayerPrefs when the level fails.
        Player.hitPoints = 1800;
        Gun("AK47").ammo = 50;
        Do("click LevelControl LevelControl GameStatusChange Failed");
        Assert.Equal(1800f, PlayerPrefs.GetFloat("PlayerHealth"));
        Assert.Equal(50, PlayerPrefs.GetInt("Weapon5Ammo"));
        Assert.Equal(5, PlayerPrefs.GetInt("LastWeaponIndex"));
        // UpdatePrefs after switching to weapon 4 leaves LastWeaponIndex at 5, so that key is
        // written on fail but not by this call.
        Do("click Weapons PlayerWeapons SelectWeapon 4 true");
        Do("click PlayerProfile PlayerProfile UpdatePrefs");
        Assert.Equal(5, PlayerPrefs.GetInt("LastWeaponIndex"));
    }

    [Fact]
    public void HealthIsClampedAndTheNextHeldWeaponIsTakenByDefault()
    {
        // Saved health is clamped into 1000..1000000: 5 loads as 1000 and 2000000 as 1000000;
        // weapon index 1 is selected and every upgrade level starts at 1.
        Saved("PlayerHealth", 5f);
        Play();
        Assert.Equal(1000f, Player.hitPoints);
        Assert.Equal(1, GameReferences.instance.playerWeapons.currentWeapon);
        Saved("PlayerHealth", 2000000f);
        Play();
        Assert.Equal(1000000f, Player.hitPoints);
        Assert.Equal(1, PlayerProfile.instance.knifeDamageLevel);
        Assert.Equal(new[] { 1, 1, 1, 1 }, PlayerProfile.instance.magazineLevels);
    }

    [Fact]
    public void TheBundleRaisesEveryUpgradeOneLevel()
    {
        // The static call runs without a scene and writes straight to PlayerPrefs.
        PlayerProfile.BundlePurchasedStatic();
        Assert.Equal(70f, PlayerPrefs.GetFloat("Weapon1Damage"));
        Assert.Equal(10, PlayerPrefs.GetInt("Weapon7BulletsPerClip"));
        Assert.Equal(3005f, PlayerPrefs.GetFloat("PlayerHealth"));
        // After a reset, the instance method must apply the levels to the live guns, add 3000 to
        // current health, set RemoveAds to 1 and raise the knife price to 300.
        EngineHost.Reset();
        Play();
        OpenShop();
        float health = Player.hitPoints;
        PlayerProfile.instance.BundlePurchased();
        Assert.Equal(105f, Gun("Knife").damage);
        Assert.Equal(20, Gun("Sniper").bulletsPerClip);
        Assert.Equal(60, Gun("M4").bulletsPerClip);
        Assert.Equal(health + 3000, Player.hitPoints);
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Equal("300", ShopLockManager.instance.upgradesPrice[0].text);
    }
}
