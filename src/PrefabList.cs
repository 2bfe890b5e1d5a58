/*
 * Scene singleton exposing inspector-assigned prefabs, materials, sprites, names and car config
 * for other code to spawn from. Instance is set in Awake and is null before that.
 */
using Assets.Config;
using UnityEngine;

public class PrefabList : MonoBehaviour
{
	public static PrefabList Instance { get; private set; }
	public GameObject[] Buildings;
	public GameObject[] Roads;
	public GameObject[] Zombies;
	public GameObject[] Props;
	public GameObject CharRagdoll;
	public GameObject CharSimple;
	public GameObject CharAttackDriver;
	public GameObject CharAttackZombie;
	public GameObject CharWaitingDriver;
	public GameObject CharRagdollDriver;
	public GameObject CharSearchDriver;
	public GameObject LoadingPanel;
	public Material CarTransparentMaterial;
	public Material CarMaterial;
	public CarConfigList CarConfigList;
	public string[] CollisionPropNames;
	public Sprite[] DriverImages;
	/// <summary>
	/// ProgressRewardOffer indexes this by the numeric crate size, so the order must follow
	/// ChestSize.
	/// </summary>
	public GameObject[] CratesBySize;
	public GameObject TapCircleZombie;
	public GameObject TapCircleDriver;
	public GameObject TapCircleItem;
	public GameObject Rocket;

	void Awake ()
	{
		Instance = this;
	}
}
