using CompleteProject;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the scenes that the scripts load by name, built in code with objects named
/// and tagged as the scripts look them up. Prefabs are blank placeholders.
/// </summary>
public static class Scenes
{
	public const string ResultScene = "Result";

	public static void Register ()
	{
		Host.Register ("SelectGame", SelectGame);
		Host.Register ("Level 01", Level01);
		Host.Register (ResultScene, Result);
	}

	static GameObject Make (string name, Transform parent = null)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent);
		return g;
	}

	static Text Label (string name, Transform parent = null, string text = "")
	{
		Text label = Make (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Blank (string name)
	{
		GameObject prefab = Host.Prefab (name);
		prefab.AddComponent<Rigidbody> ();
		return prefab;
	}

	static void SelectGame ()
	{
		Label ("Credit", Make ("HUDCanvas").AddComponent<Canvas> ().transform);
		Canvas tourEntry = Make ("TourEntryCanvas").AddComponent<Canvas> ();
		tourEntry.enabled = false;
		Label ("EntryCoinRequired", tourEntry.transform);
		GameObject menu = Make ("Menu");
		menu.AddComponent<Canvas> ();
		menu.AddComponent<PreTourEntryManager> ();
		menu.AddComponent<TourEntryManager> ();
		menu.AddComponent<LevelFinishManager> ().MessageUser = Label ("Message", menu.transform);
	}

	static void Level01 ()
	{
		Slider hpSlider = Make ("HPSlider").AddComponent<Slider> ();
		hpSlider.value = 100;
		Image damageImage = Make ("DamageImage").AddComponent<Image> ();
		damageImage.color = Color.clear;

		GameObject player = Make ("Player1");
		player.tag = "Player";
		player.AddComponent<Animator> ();
		player.AddComponent<AudioSource> ();
		player.AddComponent<Rigidbody> ();
		player.AddComponent<CapsuleCollider> ();
		PlayerHealth playerHealth = player.AddComponent<PlayerHealth> ();
		playerHealth.healthSlider = hpSlider;
		playerHealth.damageImage = damageImage;
		player.AddComponent<PlayerMovement> ();
		GunPowerSwitch gunPowerSwitch = player.AddComponent<GunPowerSwitch> ();
		gunPowerSwitch.PowersourceSound = Make ("PowersourceSound");
		gunPowerSwitch.PowersourceSound.AddComponent<AudioSource> ();
		foreach (string child in new [] { "GunPower1", "GunPower2", "GunPower3", "GunPower4", "GunPower5", "Shield", "AidEffect" })
			Make (child, player.transform).SetActive (child == "GunPower1");

		GameObject gun = Make ("GunBarrelEnd", player.transform);
		gun.transform.localPosition = new Vector3 (0f, 0f, 0.5f);
		gun.AddComponent<ParticleSystem> ();
		gun.AddComponent<LineRenderer> ();
		gun.AddComponent<AudioSource> ();
		gun.AddComponent<Light> ();
		PlayerShooting shooting = gun.AddComponent<PlayerShooting> ();
		shooting.GunPower1 = Blank ("Bullet1");
		shooting.GunPower2 = Blank ("Bullet2");
		shooting.GunPower3 = Blank ("Bullet3");
		shooting.GunPower4 = Blank ("Bullet4");
		shooting.GunPower5 = Blank ("Bullet5");

		GameObject enemy = Make ("Enemy");
		enemy.tag = "Enemy";
		enemy.layer = LayerMask.NameToLayer ("Shootable");
		enemy.transform.position = new Vector3 (0f, 0f, 8f);
		enemy.AddComponent<Animator> ();
		enemy.AddComponent<AudioSource> ();
		enemy.AddComponent<CapsuleCollider> ();
		enemy.AddComponent<Rigidbody> ();
		enemy.AddComponent<NavMeshAgent> ();
		Make ("HitParticles", enemy.transform).AddComponent<ParticleSystem> ();
		EnemyHealth enemyHealth = enemy.AddComponent<EnemyHealth> ();
		enemyHealth.healthSlider = Make ("EnemyHPSlider", enemy.transform).AddComponent<Slider> ();
		enemyHealth.LandmineParticles = Blank ("Explosion");
		enemy.AddComponent<EnemyMovement> ();

		GameObject upload = Make ("UploadResult");
		upload.AddComponent<UploadResultManager> ();
		upload.SetActive (false);

		Text timerText = Label ("TimerText", null, "00:00:00");
		TimerWithEnemyManager timer = timerText.gameObject.AddComponent<TimerWithEnemyManager> ();
		timer.sLevelName = ResultScene;
		timer.uploadscript = upload;
		Image fadeImage = Make ("FadeImage").AddComponent<Image> ();
		fadeImage.color = Color.clear;
		timerText.gameObject.AddComponent<Fading> ().fadeImage = fadeImage;

		Label ("ScoreText").gameObject.AddComponent<ScoreManager> ();
	}

	static void Result ()
	{
		Transform hud = Make ("HUDCanvas").AddComponent<Canvas> ().transform;
		Label ("Title", hud);
		Label ("Credit", hud);
		Label ("rank", hud);
		Transform standings = Make ("TournamentStandines").transform;
		for (int i = 0; i < 10; i++) {
			Label ("standing" + i, standings);
			Label ("standingscore" + i, standings);
		}
		for (int i = 0; i < 5; i++)
			Label ("Record" + i);
		Label ("RankTitle");
		Label ("FailTitle", null, "FAILED");
		Label ("FinalTimeTitle", null, "Time:");
		Label ("MenuText");
		Label ("CurRecord");

		GameObject result = Make ("ResultManager");
		result.AddComponent<Text> ();
		result.AddComponent<AudioSource> ();
		result.AddComponent<ResultManager> ();
		Make ("Menu").AddComponent<LevelFinishManager> ().MessageUser = Label ("Message");
	}
}
