/*
 * Play tests for the shooter's level scripts: player movement and shooting, cameras, pickups,
 * spawners, and enemy movement, shooting and health. Most tests load "Level 01" through
 * LoadLevel01. Others build a small scene with Build, using Host.Prefab objects as the prefabs the
 * scripts clone. Time only moves through Host.Frame and Host.Frames, so timings are checked as
 * windows of frames. Collisions are delivered by Contact as OnTriggerEnter messages.
 */
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public partial class LevelTests : EngineTest
{
	/// <summary>
	/// These are set only by LoadLevel01. Tests that use Build leave them null.
	/// </summary>
	GameObject player;
	PlayerHealth playerHealth;
	EnemyHealth enemyHealth;

	void LoadLevel01 ()
	{
		// GunPower is stored before the scene loads, so the value is already in PlayerPrefs by the
		// first frame.
		PlayerPrefs.SetInt ("GunPower", 1);
		Host.Load ("Level 01");
		Host.Frame ();
		player = GameObject.Find ("Player1");
		playerHealth = player.GetComponent<PlayerHealth> ();
		// FindGameObjectWithTag returns the first active, in-scene object in Host.objects order.
		// With several enemies, this is the one created first.
		enemyHealth = GameObject.FindGameObjectWithTag ("Enemy").GetComponent<EnemyHealth> ();
	}

	/// <summary>
	/// The check is a distance tolerance of 0.01. Vector3.ToString prints both vectors to two
	/// decimals in the failure message.
	/// </summary>
	static void AssertNear (Vector3 expected, Vector3 actual)
	{
		Assert.True ((expected - actual).magnitude < 0.01f, expected + " != " + actual);
	}

	/// <summary>
	/// Each object that is found is renamed to "counted" so that the next Find skips it, and
	/// count++ runs after each rename. An absent name gives 0 and two objects give 2. The renames
	/// stay, so a later call counts only new objects, as the second explosion check relies on.
	/// </summary>
	static int CountAndHide (string name)
	{
		int count = 0;
		for (GameObject g = GameObject.Find (name); g != null; g = GameObject.Find (name), count++)
			g.name = "counted";
		return count;
	}

	[Fact]
	public void PlayerMovesTurnsAndWalksWithTheAxes ()
	{
		LoadLevel01 ();
		Animator anim = player.GetComponent<Animator> ();
		Host.SetAxis ("Horizontal", 1f);
		Host.Frames (20);
		Assert.True (player.transform.position.x > 1f);
		Assert.Equal (0f, player.transform.position.z);
		AssertNear (Vector3.right, player.transform.forward);
		Assert.True (anim.GetBool ("IsWalking"));
		Assert.Equal (7f, anim.speed);
		Host.SetAxis ("Horizontal", 0f);
		Host.Frame ();
		Assert.False (anim.GetBool ("IsWalking"));
		Assert.Equal (1f, anim.speed);
	}

	[Fact]
	public void CamerasFollowAndTiltAndTheUiHoldsItsRotation ()
	{
		Build (() => {
			GameObject target = Make ("Target");
			GameObject follower = Make ("Camera");
			follower.transform.position = new Vector3 (0f, 10f, -5f);
			follower.AddComponent<CameraFollow> ().target = target.transform;
			Make ("TiltCamera").AddComponent<CameraManager> ();
			Make ("Tilted").AddComponent<AccelerometerInput> ();
			GameObject ship = Make ("Ship");
			// AngleAxis(90, up) turns forward (0, 0, 1) into (1, 0, 0). So the Arrow's forward
			// equal to right means it keeps the ship's turn under an identity local rotation.
			ship.transform.localRotation = Quaternion.AngleAxis (90f, Vector3.up);
			Make ("Arrow", ship.transform).AddComponent<UlDirectionControl> ();
		});
		Host.Tilt (new Vector3 (0.5f, 0f, 0.25f));
		Host.Frame ();
		// The target moves after the first frame. The expected (3, 10, -5) is the new target plus
		// the camera's starting offset (0, 10, -5).
		GameObject.Find ("Target").transform.position = new Vector3 (3f, 0f, 0f);
		Host.Frames (99);
		AssertNear (new Vector3 (3f, 10f, -5f), GameObject.Find ("Camera").transform.position);
		// After 1 + 99 = 100 frames at tilt (0.5, 0, 0.25), the object is expected at x 50 and z
		// -25. So tilt in z moves it toward negative z.
		AssertNear (new Vector3 (50f, 0f, -25f), GameObject.Find ("Tilted").transform.position);
		Assert.InRange (GameObject.Find ("TiltCamera").transform.position.x, 19.99f, 20.5f);
		AssertNear (Vector3.right, GameObject.Find ("Arrow").transform.forward);
	}

	[Fact]
	public void PlayerShootsTheCurrentGunOncePerIntervalAndHurtsTheEnemy ()
	{
		LoadLevel01 ();
		// GunPower is changed after loading. The enemy is placed at x 6 with its agent off so it
		// stays in the line of fire once the player turns to +x.
		PlayerPrefs.SetInt ("GunPower", 0);
		enemyHealth.transform.position = new Vector3 (6f, 0f, 0f);
		enemyHealth.GetComponent<NavMeshAgent> ().enabled = false;
		Host.SetAxis ("Horizontal", 1f);
		Host.Frames (3);
		Host.SetAxis ("Horizontal", 0f);
		AssertNear (Vector3.right, player.transform.FindChild ("GunBarrelEnd").forward);
		Host.SetAxis ("HorizontalFire", 1f);
		// The first hit is expected within 20 frames and takes 20 health, from 100 to 80.
		Until (() => enemyHealth.currentHealth == 80, 20);
		Assert.NotNull (GameObject.Find ("Bullet1(Clone)"));
		PlayerPrefs.SetInt ("GunPower", 2);
		// After the first hit, 6 frames bring no second hit but 8 do. So the next shot lands on
		// the 7th or 8th frame, and it uses the Bullet2 prefab because GunPower is now 2.
		Host.Frames (6);
		Assert.Equal (80, enemyHealth.currentHealth);
		Host.Frames (2);
		Assert.Equal (60, enemyHealth.currentHealth);
		Assert.NotNull (GameObject.Find ("Bullet2(Clone)"));
	}

	[Fact]
	public void Power2BulletShowsTheGunsHitEffectOnAnEnemy ()
	{
		PlayerPrefs.SetInt ("GunPower", 3);
		Build (() => {
			foreach (string name in new [] { "Bullet", "BulletOfNoGun" }) {
				Power2Bullet bullet = Make (name).AddComponent<Power2Bullet> ();
				bullet.HitEffect1 = Host.Prefab ("Hit1");
				bullet.HitEffect2 = Host.Prefab ("Hit2");
				bullet.HitEffect3 = Host.Prefab ("Hit3");
				bullet.HitEffect4 = Host.Prefab ("Hit4");
				bullet.HitEffect5 = Host.Prefab ("Hit5");
			}
			Make ("Enemy").tag = "Enemy";
		});
		// With GunPower 3, the contact itself is expected to spawn Hit3. The bullet is only
		// expected to be gone after a frame has run.
		Contact (GameObject.Find ("Bullet"), GameObject.Find ("Enemy"));
		Assert.NotNull (GameObject.Find ("Hit3(Clone)"));
		Host.Frame ();
		Assert.Null (GameObject.Find ("Bullet"));

		PlayerPrefs.SetInt ("GunPower", 0);
		Contact (GameObject.Find ("BulletOfNoGun"), GameObject.Find ("Enemy"));
		// GunPower 0 is expected to give Hit1, the same effect as the first gun.
		Assert.NotNull (GameObject.Find ("Hit1(Clone)"));
	}

	[Fact]
	public void PickupsSwitchTheGunShowTheShieldAndHeal ()
	{
		LoadLevel01 ();
		// The pickup is made with a "(Clone)" name, as Instantiate would name it. Touching it is
		// expected to set GunPower to 3, show GunPower3, hide GunPower1, and remove the pickup
		// after a frame.
		Contact (player, Make ("PowerSource3(Clone)"));
		Assert.Equal (3, PlayerPrefs.GetInt ("GunPower"));
		Assert.True (player.transform.FindChild ("GunPower3").gameObject.activeSelf);
		Assert.False (player.transform.FindChild ("GunPower1").gameObject.activeSelf);
		Host.Frame ();
		Assert.Null (GameObject.Find ("PowerSource3(Clone)"));

		GameObject shield = player.transform.FindChild ("Shield").gameObject;
		Contact (player, Make ("Shield(Clone)"));
		// The shield child is expected to still be on after 495 frames and off by 505.
		Host.Frames (495);
		Assert.True (shield.activeSelf);
		Host.Frames (10);
		Assert.False (shield.activeSelf);

		playerHealth.TakeDamage (60);
		Contact (player, Make ("AidBox"));
		// The jump from 40 to 90 is a gain of 50, and the HP slider is expected to follow the
		// health.
		Assert.Equal (90, playerHealth.currentHealth);
		Assert.Equal (90f, GameObject.Find ("HPSlider").GetComponent<Slider> ().value);
	}

	[Fact]
	public void AidBoxHealsUpToTheStartingHealth ()
	{
		LoadLevel01 ();
		playerHealth.TakeDamage (20);
		Contact (player, Make ("AidBox(Clone)"));
		// From 80, a gain of 50 would pass 100. The expected 100 caps health at its starting
		// value. Both "AidBox" and "AidBox(Clone)" are expected to heal.
		Assert.Equal (100, playerHealth.currentHealth);
		Assert.Equal (100f, GameObject.Find ("HPSlider").GetComponent<Slider> ().value);
	}

	[Fact]
	public void PowerSourceSpawnerDropsOneOfItsPrefabsEachLifespan ()
	{
		string[] names = { "PowerSource1", "PowerSource2", "PowerSource3", "PowerSource4", "PowerSource5", "Shield", "AidBox" };
		Build (() => {
			PowerSourceManager spawner = Make ("Spawner").AddComponent<PowerSourceManager> ();
			spawner.PowerSource1 = Host.Prefab (names [0]);
			spawner.PowerSource2 = Host.Prefab (names [1]);
			spawner.PowerSource3 = Host.Prefab (names [2]);
			spawner.PowerSource4 = Host.Prefab (names [3]);
			spawner.PowerSource5 = Host.Prefab (names [4]);
			spawner.Shield = Host.Prefab (names [5]);
			spawner.AidBox = Host.Prefab (names [6]);
			spawner.lifespan = 1f;
		});
		// With a lifespan of 1, nothing is expected by frame 45 and one of the seven prefabs by
		// frame 55. It lands at y 0.6 with x and z inside -5 to 5.
		Host.Frames (45);
		Assert.Empty (System.Array.FindAll (names, n => GameObject.Find (n + "(Clone)") != null));
		Host.Frames (10);
		string dropped = System.Array.Find (names, n => GameObject.Find (n + "(Clone)") != null);
		GameObject pickup = GameObject.Find (dropped + "(Clone)");
		Assert.InRange (pickup.transform.position.x, -5f, 5f);
		Assert.Equal (0.6f, pickup.transform.position.y);
		Assert.InRange (pickup.transform.position.z, -5f, 5f);
		Host.Frames (50);
		// Unity-style == is needed here. The destroyed object still holds a reference, so
		// Assert.Null would fail, while Object's == treats destroyed as null.
		Assert.True (pickup == null);
	}

	[Fact]
	public void AMineLandingOnTheEnemysSquareMovesToTheSpawnersZ ()
	{
		Build (() => {
			GameObject tank = Make ("Tank");
			tank.transform.position = new Vector3 (1f, 0f, 1f);
			foreach (float z in new [] { 2f, -4f }) {
				LandMineManager mines = Make ("Mines").AddComponent<LandMineManager> ();
				mines.transform.position = new Vector3 (0f, 0f, 9f);
				// The name is built from the float, so the two prefabs are "Mine2" and "Mine-4".
				// Each spawner's x range and z range are pinned to single values, so it always
				// drops at x 0 and its own z.
				GameObject mine = Host.Prefab ("Mine" + z);
				mines.PowerSource1 = mines.PowerSource2 = mines.PowerSource3 = mines.PowerSource4 = mines.PowerSource5 = mine;
				mines.Enemy = tank;
				mines.lifespan = 0.1f;
				mines.MinX = mines.MaxX = 0f;
				mines.MinZ = mines.MaxZ = z;
			}
		});
		Host.Frames (6);
		// Against the tank at (1, 0, 1), the mine dropped at z 2 is expected to be moved to the
		// spawner's z of 9, while the one at z -4 keeps its place.
		Assert.Equal (9f, GameObject.Find ("Mine2(Clone)").transform.position.z);
		Assert.Equal (-4f, GameObject.Find ("Mine-4(Clone)").transform.position.z);
	}

	[Fact]
	public void EnemiesChaseHeadForTheirPointsWakeUpAndSinkAtTheWall ()
	{
		LoadLevel01 ();
		GameObject enemy = enemyHealth.gameObject;
		Host.Frames (10);
		// Ten frames are expected to bring the enemy below z 7.5. After the player dies, the enemy
		// should hold still and its agent should be off.
		Assert.True (enemy.transform.position.z < 7.5f);
		playerHealth.TakeDamage (100);
		Host.Frame ();
		Vector3 stopped = enemy.transform.position;
		Host.Frames (10);
		AssertNear (stopped, enemy.transform.position);
		Assert.False (enemy.GetComponent<NavMeshAgent> ().enabled);

		GameObject circler = Make ("Circler");
		circler.AddComponent<NavMeshAgent> ();
		circler.AddComponent<EnemyHealth> ();
		circler.AddComponent<EnemyCircleMovement> ();
		// This is checked with no frame run. AddComponent outside Build hands the object to
		// Host.Activate at once, and the destination is expected to be set by then.
		Assert.Equal (new Vector3 (-5f, 0f, -7f), circler.GetComponent<NavMeshAgent> ().destination);

		GameObject tank = Make ("Enemy_Tank1");
		tank.AddComponent<NavMeshAgent> ();
		GameObject next = Make ("Next");
		next.transform.position = new Vector3 (4f, 0f, 4f);
		GameObject waypoint = Make ("Waypoint");
		waypoint.AddComponent<PathManager> ().nextDes = next;
		// Contact gives the tank a SphereCollider if it has none. The waypoint is expected to send
		// the tank toward its nextDes.
		Contact (waypoint, tank);
		Assert.Equal (next.transform.position, tank.GetComponent<NavMeshAgent> ().destination);

		PlayerPrefs.SetString ("Timer", "ON");
		enemy.AddComponent<Bounder> ();
		// Hitting an object named wallcollider is expected to switch off the enemy's
		// CapsuleCollider and set Timer to "OFF".
		Contact (enemy, Make ("wallcollider"));
		Assert.False (enemy.GetComponent<CapsuleCollider> ().enabled);
		Assert.Equal ("OFF", PlayerPrefs.GetString ("Timer"));
	}

	[Fact]
	public void BlinkingManagerSwitchesTheAgentsOnAfterItsDelay ()
	{
		Build (() => {
			GameObject hidden = Make ("Hidden");
			hidden.AddComponent<NavMeshAgent> ().enabled = false;
			EnemyBlinkingManager blinking = Make ("Blink").AddComponent<EnemyBlinkingManager> ();
			blinking.Enemy = hidden;
			blinking.lifespan = 0.3f;
		});
		NavMeshAgent agent = GameObject.Find ("Hidden").GetComponent<NavMeshAgent> ();
		// The windows used across these tests fit a step of 0.02 s per frame. Here 14 frames (0.28
		// s) stay under the 0.3 lifespan and 16 frames (0.32 s) pass it. The five-second wait for
		// enemy shots is checked at 245 and 255 frames (4.9 s and 5.1 s).
		Host.Frames (14);
		Assert.False (agent.enabled);
		Host.Frames (2);
		Assert.True (agent.enabled);
	}

	static GameObject EnemyBullet (string name)
	{
		// Host.Prefab objects stay out of GameObject.Find, which only reports in-scene objects. So
		// the checks below look for the "(Clone)" names.
		GameObject bullet = Host.Prefab (name);
		bullet.AddComponent<Rigidbody> ();
		bullet.AddComponent<ParticleSystem> ();
		bullet.AddComponent<Animator> ();
		EnemyBulletAttack attack = bullet.AddComponent<EnemyBulletAttack> ();
		attack.HitEffect1 = Host.Prefab ("Impact");
		return bullet;
	}

	[Fact]
	public void EnemiesShootAfterFiveSecondsAndBulletsHurtThePlayerButNotThroughAShield ()
	{
		LoadLevel01 ();
		GameObject shooter = Make ("Shooter");
		shooter.AddComponent<AudioSource> ();
		shooter.AddComponent<EnemyShooting> ().GunPower1 = EnemyBullet ("Forward");
		shooter.AddComponent<EnemyShootingPlayer> ().GunPower1 = EnemyBullet ("Left");
		Host.Frames (245);
		Assert.Null (GameObject.Find ("Forward(Clone)"));
		Until (() => GameObject.Find ("Forward(Clone)") != null && GameObject.Find ("Left(Clone)") != null, 10);
		// The two scripts are expected to fire at speed 2, one along +z and one along -x.
		AssertNear (new Vector3 (0f, 0f, 2f), GameObject.Find ("Forward(Clone)").GetComponent<Rigidbody> ().velocity);
		AssertNear (new Vector3 (-2f, 0f, 0f), GameObject.Find ("Left(Clone)").GetComponent<Rigidbody> ().velocity);

		// A bullet hitting an object named Shield is expected to leave the player's health alone.
		// A direct hit is expected to cost 10 and spawn the Impact effect.
		Contact (GameObject.Find ("Left(Clone)"), Make ("Shield"));
		Assert.Equal (100, playerHealth.currentHealth);
		Contact (GameObject.Find ("Forward(Clone)"), player);
		Assert.Equal (90, playerHealth.currentHealth);
		Assert.NotNull (GameObject.Find ("Impact(Clone)"));
		Host.Frame ();
		// Both clones are expected to be destroyed after a frame, including the one that hit the
		// shield.
		Assert.Null (GameObject.Find ("Forward(Clone)"));
		Assert.Null (GameObject.Find ("Left(Clone)"));
	}

	[Fact]
	public void EnemyHealthDiesSinksScoresOnceExplodedAndStopsTheTimer ()
	{
		LoadLevel01 ();
		GameObject enemy = enemyHealth.gameObject;
		enemyHealth.TakeDamage (40, Vector3.zero);
		// A hit of 40 is expected to bring the health slider to 60 and start a ParticleSystem in
		// the enemy's children. The next 60 is expected to fire the Dead trigger and turn the
		// collider into a trigger.
		Assert.Equal (60f, enemyHealth.healthSlider.value);
		Assert.True (enemy.GetComponentInChildren<ParticleSystem> ().isPlaying);
		enemyHealth.TakeDamage (60, Vector3.zero);
		Assert.Contains ("Dead", enemy.GetComponent<Animator> ().triggers);
		Assert.True (enemy.GetComponent<CapsuleCollider> ().isTrigger);

		Assert.Equal ("ON", PlayerPrefs.GetString ("Timer"));
		// Each StartSinking is expected to add 10 to the score. Only the first is expected to turn
		// the timer off and spawn an explosion; the second is expected to spawn none.
		enemy.SendMessage ("StartSinking");
		Assert.Equal (10, ScoreManager.score);
		Assert.Equal ("OFF", PlayerPrefs.GetString ("Timer"));
		Assert.Equal (1, CountAndHide ("Explosion(Clone)"));
		enemy.SendMessage ("StartSinking");
		Assert.Equal (20, ScoreManager.score);
		Assert.Equal (0, CountAndHide ("Explosion(Clone)"));
		Host.Frame ();
		// The score text is expected to show 20 only after a frame, and by then the enemy is
		// expected to have sunk below y 0. It is expected to be destroyed within 100 more frames.
		Assert.Equal ("Score: 20", TextOf ("ScoreText"));
		Assert.True (enemy.transform.position.y < 0f);
		Host.Frames (100);
		Assert.True (enemy == null);
	}

	[Fact]
	public void EnemyHealthIgnoresHitsAfterDeath ()
	{
		LoadLevel01 ();
		enemyHealth.TakeDamage (100, Vector3.zero);
		AudioSource enemyAudio = enemyHealth.GetComponent<AudioSource> ();
		// The audio is stopped by hand so the later check shows whether the hit after death played
		// a sound again. Health and slider are expected to stay at 0.
		enemyAudio.Stop ();
		enemyHealth.TakeDamage (20, Vector3.zero);
		Assert.Equal (0, enemyHealth.currentHealth);
		Assert.Equal (0f, enemyHealth.healthSlider.value);
		Assert.False (enemyAudio.isPlaying);
	}
}
