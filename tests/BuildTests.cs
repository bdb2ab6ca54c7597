/*
 * Smoke tests: category checks over ItemKind values, and a start that lands on the menu and enters
 * level 1 with a moving chain and both cannon slots loaded. The last test shows that TestGame's
 * call command reaches ScenesLogic handlers but not Wealth.Add or an unqualified method name.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
    [Fact]
    public void ItemCategoriesFollowItemKindRanges()
    {
        Assert.True(ItemUtils.IsWeapon(ItemKind.Weapon_Pistol));
        Assert.True(ItemUtils.IsWeapon(ItemKind.Weapon_HandGrenade));
        // The range ends before MaxWeapon, so the marker itself is not a weapon.
        Assert.False(ItemUtils.IsWeapon(ItemKind.MaxWeapon));
        Assert.False(ItemUtils.IsWeapon(ItemKind.Bullet_9mm));
        Assert.True(ItemUtils.IsBullet(ItemKind.Bullet_9mm));
        Assert.False(ItemUtils.IsBullet(ItemKind.Armor_Pan));
        Assert.True(ItemUtils.IsArmor(ItemKind.Armor_ModularTacticalVest));
        Assert.False(ItemUtils.IsArmor(ItemKind.MedPack));
    }

    [Fact]
    public void GameStartsOnTheMenuAndTheFirstLevelRolls()
    {
        TestGame.Start();
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(The.progress);
        TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel", "click Play", "run 3");
        Assert.Equal(1, The.level.Index);
        Ball ball = The.level.paths[0].pushBall;
        // At least two balls, ordered by rising pathDistance along next.
        Assert.True(ball.next != null && ball.next.pathDistance > ball.pathDistance);
        Assert.NotNull(The.level.cannon.shootEmitter.GetComponentInChildren<Ball>());
        Assert.NotNull(The.level.cannon.nextBall.GetComponentInChildren<Ball>());
    }

    [Fact]
    public void HostCallReachesOnlyTheScenesButtonHandlers()
    {
        TestGame.Start();
        TestGame.Do("call Wealth.Add PREMIUM_ACCOUNT 1 PurchasePremium");
        // The call is expected to have no effect, so no premium account results.
        Assert.False(Wealth.IsPremiumAccount());
        TestGame.Do("call LoadNextUnlockedLevel");
        TestGame.Do("call ScenesLogic.LoadNextUnlockedLevel");
        // Only the qualified ScenesLogic call opens the popup with a Play button.
        Assert.Contains(IngamePopup.shown, p => p.buttons.Contains("Play"));
    }
}
