/*
 * Holds the sprite set for each block theme and the icon slots of the level-detail panel.
 * TypeOfRandomChange asks the block creator for the level's block type and returns the matching
 * set; a type outside 0 to 9 returns null.
 */
using UnityEngine;

public class SpriteManager : MonoBehaviour {

	public GameObject[] _typesOfDouble;

	public GameObject[] _typesOfSingle;

	public Sprite[] spriteOfSeKuai;

	public Sprite[] spriteOfShuiGuo;

	public Sprite[] spriteOfZiRan;

	public Sprite[] spriteOfTaiQiu;

	public Sprite[] spriteOfEC;

	public Sprite[] spriteOfTangGuo;

	public Sprite[] spriteOfMaJiang;

	public Sprite[] spriteOfJiHe;

	public Sprite[] spriteOfGuoQi;

	public Sprite[] spriteOfBoLang;

	private static SpriteManager mInstance;
	// Use this for initialization
	void Awake () {
		mInstance = this;
	}

	public static SpriteManager Instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// Type numbers do not follow field order: e.g. type 2 returns spriteOfTangGuo and type 9
	/// returns spriteOfZiRan.
	/// </summary>
	public Sprite[] TypeOfRandomChange(int levelcount)
	{
		switch (BlockCreaterOfChallengeMode.Instance.ChooseBlockType(levelcount))
		{
			case 0:
				return spriteOfSeKuai;
			case 1:
				return spriteOfShuiGuo;
			case 2:
				return spriteOfTangGuo;
			case 3:
				return spriteOfBoLang;
			case 4:
				return spriteOfMaJiang;
			case 5:
				return spriteOfTaiQiu;
			case 6:
				return spriteOfGuoQi;
			case 7:
				return spriteOfJiHe;
			case 8:
				return spriteOfEC;
			case 9:
				return spriteOfZiRan;
			default:
				return null;
		}
	}
}
