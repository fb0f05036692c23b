/*
 * Plays the game through the same commands a player types. The constructor starts a fresh game
 * before each test, Run feeds commands to Game.Run and returns the last status line, and the
 * assertions read the scene, components, animator parameters and shared statics directly. Because
 * those statics are shared, tests run one at a time. Expected numbers come from 0.02 s frames, so
 * one second is 50 frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's statics are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of shared/JOBS.md, played through the example's scene and commands.</summary>
public class GameTests
{
	public GameTests() => Game.Start();

	static Player Player => Game.Find("Player").GetComponent<Player>();
	static float WaterHeight => Game.Find("Water").transform.position.y;

	/// <summary>
	/// ToList makes every command run, in order, before Last picks the final status.
	/// </summary>
	static string Run(params string[] commands) => commands.Select(Game.Run).ToList().Last();

	static object[] Parameters(GameObject animated, params string[] names) => names.Select(n => animated.GetComponent<Animator>().parameters[n]).ToArray();

	[Fact]
	public void P1_HealthDrainsAndSwordsCostWhileItemsAddUntilGameOver()
	{
		Run("wait 1");
		// 50 frames of drain at 0.08 a frame take 4 from the starting 300.
		Assert.Equal(296, Player.healthBar, 1);
		// 50 + 3705 frames pass the 3750 frames that 0.08 a frame needs to drain 300.
		Run("wait 74.1");
		Assert.True(Player.isGameOver);
		Assert.Equal(1, PlayerPrefs.GetInt("isGameOver"));
		Game.Start();
		Run("touch Water");
		Assert.True(Player.isGameOver);
		Game.Start();
		Run("touch Item", "wait 1", "touch EnemySword");
		// Expected: 300, plus 10 for each of the 51 frames on the Item (its touch frame and fifty
		// waits), minus 2 for the one frame on the sword, minus 0.08 drain for each of all 52
		// frames.
		Assert.Equal(300 + 51 * 10 - 2 - 52 * 0.08f, Player.healthBar, 2);
		Assert.False(Player.isGameOver);
		Run("wait 8");
		Assert.InRange(Player.healthBar, -0.1f, 0);
		Assert.Equal(new object[] { true }, Parameters(Player.gameObject, "Death"));
		Assert.True(Player.isGameOver);
		// Removing Death shows that no later frame sets it again once the game is over.
		Player.animator.parameters.Remove("Death");
		Run("wait 1");
		Assert.DoesNotContain("Death", Player.animator.parameters.Keys);
	}

	[Fact]
	public void P2_HealthBarIsDrawnUntilTheGameIsOver()
	{
		Run("wait 1");
		Rect bar = GUI.drawn.Single(d => d.kind == "Button").rect;
		// The bar is drawn at (120, 55) with half the health as its width.
		Assert.Equal((120f, 55f, Player.healthBar / 2), (bar.x, bar.y, bar.width));
		Run("touch Water");
		Assert.Empty(GUI.drawn);
	}

	[Fact]
	public void P3_AxesWalkAndTurnThePlayerRelativeToTheCamera()
	{
		// The camera looks along (-1, -1, 0), so its flattened forward is -x and its right is +z.
		// Input (0.5, 1) should then face the player along (-1, 0, 0.5), which normalizes to
		// (-0.894, 0, 0.447).
		Camera.main.transform.rotation = Quaternion.LookRotation(new Vector3(-1, -1, 0));
		Run("axis 0.5 1", "wait 0.5");
		Assert.Equal(new object[] { 0.5f, 1f, true }, Parameters(Player.gameObject, "Input X", "Input Z", "IsWalking"));
		Vector3 facing = Player.transform.rotation * Vector3.forward;
		Assert.Equal(-0.894f, facing.x, 2);
		Assert.Equal(0.447f, facing.z, 2);
		Run("axis 0 0", "wait 0.1");
		Assert.Equal(new object[] { false }, Parameters(Player.gameObject, "IsWalking"));
	}

	[Fact]
	public void P4_FAndESetPickupAndOpenForOneSecond()
	{
		Run("key f", "key e");
		Assert.Equal(new object[] { true, true }, Parameters(Player.gameObject, "Pickup", "Open"));
		Run("wait 1");
		Assert.Equal(new object[] { false, false }, Parameters(Player.gameObject, "Pickup", "Open"));
	}

	[Fact]
	public void P5_FoodTakenWithFAddsTwentyFive()
	{
		Run("touch Food", "wait 0.5");
		float health = Player.healthBar;
		Run("key f", "wait 0.02");
		Assert.Null(Game.Find("Food"));
		// The 0.16 is drain for the two frames of "key f" and "wait 0.02".
		Assert.Equal(health + 25 - 0.16f, Player.healthBar, 3);
	}

	[Theory]
	[InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5), InlineData(6), InlineData(7), InlineData(8)]
	public void P6_EachKeyTakenWithFOpensItsOwnDoor(int key)
	{
		Run("touch Key" + key, "key f", "wait 0.02");
		Assert.Null(Game.Find("Key" + key));
		// Only the taken key's door is gone; the others stay, in order.
		Assert.Equal(Enumerable.Range(1, 8).Where(n => n != key).Select(n => "Door" + n), Host.Objects.Select(o => o.name).Where(n => n.StartsWith("Door")));
	}

	[Fact]
	public void P7_LightSwitchTakenWithETurnsTheLightOn()
	{
		Run("touch lightOP", "key e", "wait 0.02");
		Assert.Null(Game.Find("lightOP"));
		Assert.Null(Game.Find("LightClosed"));
		Assert.True(Game.Find("LightModel").activeSelf);
	}

	[Theory]
	[InlineData("doorgotoroom", "testroom", true)]
	[InlineData("gotoscene", "game", true)]
	[InlineData("doorgotochallenge", "ChallengeScene", false)]
	public void P8_SceneDoorsLoadTheirLevelAndCarryTheWaterHeight(string door, string level, bool stored)
	{
		Run("wait 2");
		float height = WaterHeight;
		Run("touch " + door, "wait 0.02");
		Assert.Equal(level, Application.loadedLevelName);
		Assert.Equal(stored, PlayerPrefs.HasKey("WaterLevel"));
		// Without a stored height, the new scene keeps the water at its built height of -5.
		Assert.Equal(stored ? height : -5, WaterHeight, 2);
	}

	[Fact]
	public void P9_FinishRadioTakenWithEPausesAndLoadsTheEnd()
	{
		Player player = Player;
		Run("touch FinishRadio", "key e", "wait 0.02");
		Assert.True(player.gamePause);
		Assert.Equal("EndScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(20, false, false)]
	[InlineData(7, true, false)]
	[InlineData(3, false, true)]
	public void E1_EnemyStandsChasesOrAttacksByDistance(float distance, bool found, bool attack)
	{
		Run("enemy " + distance, "wait 2");
		GameObject enemy = Game.Find("Enemy");
		Assert.Equal(new object[] { found, attack }, Parameters(enemy, "FoundPlayer", "AttackPlayer"));
		// The enemy starts facing +z. Within 10 units it should turn back toward the player, who
		// lies behind it on -z.
		Assert.Equal(distance > 10 ? 1 : -1, (enemy.transform.rotation * Vector3.forward).z, 0);
		// A chasing enemy must have closed in by more than half a unit during the 2 seconds.
		Assert.Equal(found, Vector3.Distance(enemy.transform.position, Player.transform.position) < distance - 0.5f);
	}

	[Fact]
	public void E2_FifteenSwordHitsKillTheEnemyWhichLeavesOneEffect()
	{
		GameObject enemy = Game.Find("Enemy");
		// Fifteen hits with no frame between them, then one frame for the death to be handled.
		Run(Enumerable.Repeat("hit", 15).Append("wait 0.02").ToArray());
		Assert.Equal(0, enemy.GetComponent<AIEnemy>().Health);
		Assert.Equal(new object[] { true }, Parameters(enemy, "Died"));
		enemy.GetComponent<Animator>().parameters.Remove("Died");
		// The enemy is still there 2.92 s after the hits and gone by 3.92 s, leaving exactly one
		// death-effect clone where it stood.
		Run("wait 2.9");
		Assert.DoesNotContain("Died", enemy.GetComponent<Animator>().parameters.Keys);
		Assert.NotNull(Game.Find("Enemy"));
		Run("wait 1");
		Assert.Null(Game.Find("Enemy"));
		GameObject effect = Assert.Single(Host.Objects, o => o.name == "DeathEffect(Clone)");
		Assert.Equal(enemy.transform.position, effect.transform.position);
	}

	[Fact]
	public void W1_WaterRisesWhilePlayingAndHoldsWhilePaused()
	{
		Run("wait 1");
		// One second of rise adds exactly speed to the starting -5.
		Assert.Equal(-5 + Game.Find("Water").GetComponent<Water_Danger>().speed, WaterHeight, 4);
		Run("key escape");
		float height = WaterHeight;
		Run("wait 1");
		// Exact equality: while paused, the water does not move at all.
		Assert.Equal(height, WaterHeight);
	}

	[Fact]
	public void U1_EscapePausesTimeAndWaterUntilEscapeOrResume()
	{
		Water_Danger water = Game.Find("Water").GetComponent<Water_Danger>();
		Run("key escape");
		Assert.Equal((0f, true), (Time.timeScale, water.isPaused));
		// Entries with empty text are skipped; the visible ones come in drawing order.
		Assert.Equal(new[] { "PAUSED", "RESUME", "RESTART", "MAIN MENU" }, GUI.drawn.Select(d => d.text).Where(t => t != ""));
		Run("key escape");
		Assert.Equal((1f, false), (Time.timeScale, water.isPaused));
		// RESUME is clicked on the frame after the pause, and the next frame draws no labelled
		// control.
		Run("key escape", "click RESUME", "wait 0.02");
		Assert.Equal((1f, false), (Time.timeScale, water.isPaused));
		Assert.DoesNotContain(GUI.drawn, d => d.text != "");
	}

	[Fact]
	public void U2_RestartReloadsTheCurrentLevelAndMainMenuLoadsLevelToLoad()
	{
		// Food taken in testroom is back after RESTART, so the level was rebuilt rather than kept.
		Run("touch doorgotoroom", "touch Food", "key f", "key escape", "click RESTART");
		Assert.Equal("testroom", Application.loadedLevelName);
		Assert.NotNull(Game.Find("Food"));
		Run("key escape", "click MAIN MENU");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(0, "SepiaToneEffect blitted")]
	[InlineData(1, "TwirlEffect _Angle=10 _Center=(0.5, 0.5) _Radius=(0.3, 0.3) blitted")]
	[InlineData(2, "VortexEffect _Angle=50 _Center=(0.5, 0.5) _Radius=(0.4, 0.4) blitted")]
	public void X_EachEffectBlitsTheImageThroughItsMaterial(int effect, string shown)
	{
		// Only Twirl's angle changes, so Vortex's line still shows its own angle.
		Game.Find("Main Camera").GetComponent<TwirlEffect>().angle = 10;
		Assert.Equal(shown, Run("render").Split('\n')[effect]);
	}

	[Fact]
	public void FTakesNothingAwayFromFoodAndKeysOrWithoutBeingPressed()
	{
		// F pressed while touching nothing takes nothing, and neither does F after "leave", even
		// though Key1 was touched before.
		Run("key f", "wait 0.02", "touch Food", "wait 0.5", "touch Key1", "wait 0.5", "leave", "key f", "wait 0.02");
		Assert.NotNull(Game.Find("Food"));
		Assert.NotNull(Game.Find("Key1"));
		Assert.NotNull(Game.Find("Door1"));
	}
}
