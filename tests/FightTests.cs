using UnityEngine;
using Xunit;
using static Game;

public class FightTests
{
	static ForestLevel Level()
	{
		ForestLevel f = Forest();
		f.gamePlay.okButtonClicked();
		return f;
	}

	static GameObject Enemy(ForestLevel f, float x)
	{
		GameObject enemy = Make("Enemy");
		enemy.tag = "Enemy";
		enemy.transform.position = new Vector3(x, 0f, 0f);
		enemy.AddComponent<Animation>();
		enemy.AddComponent<BoxCollider>();
		Attack attack = enemy.AddComponent<Attack>();
		attack.player = f.bicycle.transform;
		attack.DistanceFromPlayer = 10f;
		attack.DistanceToAttack = 2f;
		attack.attackAnimationNames = new[] { "punch" };
		DamageManager damage = enemy.AddComponent<DamageManager>();
		damage.Health = 50f;
		damage.GP = f.gamePlay;
		damage.deathAnimationNames = new[] { "die" };
		return enemy;
	}

	[Fact]
	public void AnEnemyIdlesWalksToThePlayerThenHitsOncePerDelayUntilTheLevelFailsOnce()
	{
		ForestLevel f = Level();
		PlayerDamageManager player = f.bicycle.AddComponent<PlayerDamageManager>();
		player.Health = 25f;
		player.GP = f.gamePlay;
		GameObject enemy = Enemy(f, 20f);
		Host.Frame();
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("Idle"));
		Assert.Equal(20f, enemy.transform.position.x);

		enemy.transform.position = new Vector3(8f, 0f, 0f);
		Host.Run(0.1f);
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("walk"));
		Assert.Equal(270f, enemy.transform.eulerAngles.y, 0);
		Assert.True(enemy.transform.position.x < 8f);

		enemy.transform.position = new Vector3(1.5f, 0f, 0f);
		Host.Frame();
		Assert.True(enemy.GetComponent<Animation>().IsPlaying("punch"));
		Assert.Equal(15f, player.RemainingHealth);
		Host.Run(0.9f);
		Assert.Equal(15f, player.RemainingHealth);
		Host.Run(1.2f);
		Assert.True(f.levelFail.activeSelf);
		f.levelFail.SetActive(false);
		Time.timeScale = 1f;
		Host.Run(1.2f);
		Assert.False(f.levelFail.activeSelf);
	}

	[Fact]
	public void TheWeaponKillsEnemiesAndEnoughKillsCompleteTheLevelOnceFiveSecondsLater()
	{
		ForestLevel f = Level();
		GameObject weapon = Make("Weapon");
		weapon.AddComponent<HitEnemy>();
		weapon.AddComponent<BoxCollider>().isTrigger = true;
		weapon.transform.position = new Vector3(30f, 0f, 0f);
		GameObject first = Enemy(f, 40f), second = Enemy(f, 50f);
		Host.Frame();
		for (int hit = 0; hit < 2; hit++)
		{
			weapon.transform.position = first.transform.position;
			Host.Frame();
			weapon.transform.position = new Vector3(30f, 0f, 0f);
			Host.Frame();
		}
		DamageManager damage = first.GetComponent<DamageManager>();
		Assert.True(damage.IsDead);
		Assert.False(first.GetComponent<Attack>().enabled);
		Assert.False(first.GetComponent<BoxCollider>().enabled);
		Assert.True(first.GetComponent<Animation>().IsPlaying("die"));
		damage.ApplyDimage(100f);
		Assert.Equal(1, GameConstant.totalKills);

		second.GetComponent<DamageManager>().ApplyDimage(100f);
		Host.Run(4.8f);
		Assert.False(f.levelComplete.activeSelf);
		Host.Run(3f);
		Assert.True(f.levelComplete.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("RateCountGP"));
		string timer = f.timer.text;
		Host.Run(3f);
		Assert.Equal(timer, f.timer.text);
	}

	static void AssertFailsAfter(ForestLevel f, float seconds)
	{
		Host.Run(seconds - 0.1f);
		Assert.False(f.levelFail.activeSelf);
		Host.Run(0.2f);
		Assert.True(f.levelFail.activeSelf);
	}

	static GameObject Hazard(GameObject hitter, bool trigger)
	{
		GameObject hazard = Make("Hazard");
		hazard.AddComponent<BoxCollider>().isTrigger = trigger;
		hitter.tag = hitter.name;
		hitter.AddComponent<BoxCollider>();
		hitter.transform.position = hazard.transform.position = new Vector3(50f, 0f, 50f);
		return hazard;
	}

	[Fact]
	public void WaterSoldiersAndBallsFailTheLevelAfterTheirDelays()
	{
		ForestLevel f = Level();
		waterScript water = Hazard(Make("Bus"), true).AddComponent<waterScript>();
		water.gamePlayScript = f.gamePlay;
		water.gameFailText = f.failText;
		AssertFailsAfter(f, 0.5f);
		Assert.Equal("Drive Safe! , Sharp turns took many lives.  ", f.failText.text);

		f = Level();
		armyPersonRuin soldier = Hazard(Make("Bus"), true).AddComponent<armyPersonRuin>();
		soldier.gamePlayScript = f.gamePlay;
		soldier.gameFailText = f.failText;
		AssertFailsAfter(f, 1f);
		Assert.Equal(soldier.failText, f.failText.text);

		f = Level();
		Hazard(f.bicycle, false).AddComponent<BallCollision>();
		AssertFailsAfter(f, 0.3f);
	}
}
