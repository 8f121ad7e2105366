/*
 * Play-tests the Favela level on the stub engine. Each test passes Favela_Scene to the base,
 * advances simulated time with Run and feeds one frame's input (keys, axes, touches, trigger
 * contacts) through EngineHost. It then asserts on the scene objects reached through Level.
 * Timings are checked on both sides of a threshold, such as 1.5 and 2 seconds for the trigger or
 * 4.5 and 5 seconds for the body. Turned and Drag are the shared helpers for the view-rotation
 * tests.
 */
using UnityEngine;
using Xunit;

public class ActorTests : SceneTest
{
    public ActorTests() : base("Favela_Scene") { }

    static Favela Level { get { return Scenes.Level; } }

    /// <summary>
    /// Compares the four components to three decimals. A rotation written with every sign flipped
    /// is the same turn but would still fail here.
    /// </summary>
    static void Turned(Quaternion expected, Quaternion actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
        Assert.Equal(expected.w, actual.w, 3);
    }

    /// <summary>
    /// Sends one Began frame at from, then moves Moved frames all reported at to, each followed by
    /// 0.1 s of run time, so a drag of n moves spans (n + 1) × 0.1 s.
    /// </summary>
    static void Drag(Vector2 from, Vector2 to, int moves)
    {
        EngineHost.Touch(from, TouchPhase.Began);
        Run(0.1f);
        for (int i = 0; i < moves; i++)
        {
            EngineHost.Touch(to, TouchPhase.Moved);
            Run(0.1f);
        }
    }

    [Fact]
    public void EnemyTriggerArmsAfterTwoSecondsAndAlertsOnceForThePlayer()
    {
        Collider player = Level.player.GetComponent<BoxCollider>();
        // At 1.5 s the trigger is still disarmed, so a player contact neither enables it nor
        // raises the alert.
        Run(1.5f);
        EngineHost.Trigger(Level.triggerCollider, player);
        Assert.False(Level.triggerCollider.enabled);
        Assert.False(Level.terrorist.isAlert);

        Run(0.5f);
        Assert.True(Level.triggerCollider.enabled);
        // The arrow's box collider is not the player, so it must leave the terrorist calm.
        EngineHost.Trigger(Level.triggerCollider, Level.arrow.myBoxCol);
        Assert.False(Level.terrorist.isAlert);
        EngineHost.Trigger(Level.triggerCollider, player);
        Assert.True(Level.terrorist.isAlert);

        // Clearing isAlert by hand and touching again shows the alert fires only once.
        Level.terrorist.isAlert = false;
        EngineHost.Trigger(Level.triggerCollider, player);
        Assert.False(Level.terrorist.isAlert);
    }

    [Fact]
    public void BodyStaysFiveSecondsThenDropsGunFreesArrowsAndHides()
    {
        // 4.5 s is just short of the five-second hold; the next 0.5 s crosses it.
        Run(4.5f);
        Assert.True(Level.body.activeSelf);
        Assert.Same(Level.body.transform, Level.gunPickup.transform.parent);
        Assert.Null(Level.gunPickup.GetComponent<Rigidbody>());
        Assert.False(Level.arrow.falling);

        Run(0.5f);
        Assert.False(Level.body.activeSelf);
        Assert.Null(Level.gunPickup.transform.parent);
        Assert.True(Level.gunPickup.activeInHierarchy);
        Assert.NotNull(Level.gunPickup.GetComponent<BoxCollider>());
        Assert.NotNull(Level.gunPickup.GetComponent<Rigidbody>());
        ArrowObject arrow = Level.arrow;
        Assert.Null(arrow.transform.parent);
        Assert.False(arrow.myRigidbody.isKinematic);
        Assert.False(arrow.myBoxCol.isTrigger);
        Assert.Equal("Usable", arrow.gameObject.tag);
        Assert.True(arrow.falling);
    }

    [Fact]
    public void WaveWeaponsShowOnlyForTheirWave()
    {
        // Wave 1 must leave the wave-2 weapon hidden, and wave 2 must show it.
        Level.enableWeapon.EnableObject(1);
        Assert.False(Level.waveWeapon.activeSelf);
        Level.enableWeapon.EnableObject(2);
        Assert.True(Level.waveWeapon.activeSelf);
    }

    [Fact]
    public void FadeInRaisesAlphaAndFadeOutLowersItToZero()
    {
        // Starting at 0, 0.5 s of fade-in gives 0.5, a rate of one unit of alpha per second.
        // Fading out from 1 gives 0.5 after 0.5 s and 0 after another second, held there rather
        // than going negative.
        Level.fadeGroup.alpha = 0;
        Level.fade.fadeIn = true;
        Run(0.5f);
        Assert.Equal(0.5f, Level.fadeGroup.alpha, 3);

        Level.fade.fadeIn = false;
        Level.fadeGroup.alpha = 1;
        Level.fade.fadeOut = true;
        Run(0.5f);
        Assert.Equal(0.5f, Level.fadeGroup.alpha, 3);
        Run(1);
        Assert.Equal(0f, Level.fadeGroup.alpha);
    }

    [Fact]
    public void TouchDragTurnsViewBySensAndClampsPitch()
    {
        // The value is stored before the scene is loaded again, so the level is built with it
        // already in PlayerPrefs.
        PlayerPrefs.SetFloat("sens", 0.8f);
        Load("Favela_Scene");
        Transform player = Level.player.transform;
        Drag(new Vector2(300, 300), new Vector2(500, 300), 1);
        // 200 px of horizontal drag × sens 0.8 × 0.1 gives 16° of yaw about the up axis.
        Quaternion yaw = Quaternion.AngleAxis(200 * 0.8f * 0.1f, Vector3.up);
        Turned(yaw, player.localRotation);

        // Two vertical drags of 600 px each, 20 Moved frames in all, must leave the pitch at the
        // 60° limit about Vector3.left, on top of the earlier yaw.
        for (int i = 0; i < 2; i++) Drag(new Vector2(300, 100), new Vector2(300, 700), 10);
        Turned(yaw * Quaternion.AngleAxis(60, Vector3.left), player.localRotation);
    }

    [Fact]
    public void MouseAxesTurnViewOnlyWhileRightButtonHeld()
    {
        // Without the right mouse button held, the axis must not turn the view.
        EngineHost.SetAxis("Mouse X", 10);
        Run(0.1f);
        Turned(Quaternion.identity, Level.player.transform.localRotation);

        EngineHost.PressKey(KeyCode.Mouse1);
        // Mouse X is set again because the host clears input after every frame. Axis values of 10
        // and −10 are expected to give 4° of yaw and 4° of pitch.
        EngineHost.SetAxis("Mouse X", 10);
        EngineHost.SetAxis("Mouse Y", -10);
        Run(0.1f);
        Turned(Quaternion.AngleAxis(4, Vector3.up) * Quaternion.AngleAxis(4, Vector3.left), Level.player.transform.localRotation);
    }

    [Fact]
    public void KeyYWalksPlayerToDestWithLookOffUntilArrival()
    {
        EngineHost.PressKey(KeyCode.Y);
        Run(0.5f);
        Assert.False(Level.look.enabled);
        Assert.True(Level.agent.enabled);
        // Half a second in, the player has left the start but has not yet arrived.
        float x = Level.player.transform.position.x;
        Assert.InRange(x, 1f, 9f);

        // Waits, with a limit of 10, for look to be enabled again, which marks arrival. The player
        // must then be within 0.5 of PlayerDestPoint.
        Program.RunUntil(() => Level.look.enabled, 10);
        Assert.True(Level.look.enabled);
        Assert.False(Level.agent.enabled);
        Vector3 left = Level.mover.PlayerDestPoint.transform.position - Level.player.transform.position;
        Assert.InRange(left.magnitude, 0f, 0.5f);
    }

    [Fact]
    public void KeyURestoresLookAndStopsAgent()
    {
        EngineHost.PressKey(KeyCode.Y);
        Run(0.5f);
        EngineHost.PressKey(KeyCode.U);
        Run(0.1f);
        Assert.True(Level.look.enabled);
        Assert.False(Level.agent.enabled);
        // The position is sampled after U and must not change over the next second, so the agent
        // no longer moves the player.
        float x = Level.player.transform.position.x;
        Run(1);
        Assert.Equal(x, Level.player.transform.position.x);
    }

    [Fact]
    public void WeaponsInHandFollowFightAndPickups()
    {
        ah_UserDataController user = Level.userData;
        GameObject pistol = user.Weapons[0], knife = user.Weapons[1];
        Assert.Same(user, ah_InGameController.Instance.userDataComponent);

        // Fight 1 shows the knife, a Pistol pickup swaps back, and a Rifle pickup hides both.
        user.MeleeWeaponFight(1);
        Assert.False(pistol.activeSelf);
        Assert.True(knife.activeSelf);
        user.ItemPickedUp("Pistol");
        Assert.True(pistol.activeSelf);
        Assert.False(knife.activeSelf);
        user.ItemPickedUp("Rifle");
        Assert.False(pistol.activeSelf);
        Assert.False(knife.activeSelf);

        // The pistol comes back only on the second MeleeWeaponFight(0) followed by fight ID 3, not
        // on the first.
        user.MeleeWeaponFight(0);
        user.SetThisFightID(3);
        Assert.False(pistol.activeSelf);
        user.MeleeWeaponFight(0);
        user.SetThisFightID(3);
        Assert.True(pistol.activeSelf);

        Assert.Equal(0, user.GetComboID());
        // The combo ID starts at 0 and is 3 one frame after L.
        EngineHost.PressKey(KeyCode.L);
        Run(0.1f);
        Assert.Equal(3, user.GetComboID());
    }
}
