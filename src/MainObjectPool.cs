/*
 * Scene singleton that prewarms every configured pool in Start and hands pools out by their index
 * in the config list.
 */
using Assets;
using Assets._SYRILOR.Pool;
using UnityEngine;

public class MainObjectPool : MonoBehaviour
{
	public static MainObjectPool Instance { get; private set; }
	public ObjectPoolConfig[] PoolConfigList;
	public DistanceGarbageCollector GarbageCollector;

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		foreach (var config in PoolConfigList) {
			config.Pool.Prewarm (config.PrewarmAmount);
		}
	}

	public AbstractPool GetPool (int index)
	{
		// An index outside the config array throws.
		return PoolConfigList [index].Pool;
	}
}
