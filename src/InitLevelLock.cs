/*
 * Forces key "0Unlock" to 1 so the first level is always open. It then counts how many of the keys
 * "0Unlock" to "99Unlock" equal 1 and stores that in the static unlockCount.
 */
using UnityEngine;

public class InitLevelLock : MonoBehaviour {

	public static int unlockCount;
	public int _unlockCount;
	private static InitLevelLock mInstance;
	public static InitLevelLock Instance
	{
		get { return mInstance; }
	}
	void Awake () {
		mInstance = this;

		for (int i = 0; i < 100; i++) {
			if (i < 1){
				PlayerPrefs.SetInt (i + "Unlock", 1);
			}
			if (PlayerPrefs.GetInt (i + "Unlock") == 1) {
				_unlockCount++;
			}
		}

		unlockCount = _unlockCount;
	}
}
