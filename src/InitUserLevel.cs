/*
 * Holds challenge-mode level data and picks the block pictures for a level. Awake copies ten
 * fields of SaveManager.instance.levelData for 100 levels into static string lists and sets the
 * static Instance; callers later int.Parse these lists by level index. A level's sprite array is
 * chosen from its index modulo 10. The subobject methods choose which distinct picture indices
 * from 0 to 7 a level shows, and listSubtype gives how many.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitUserLevel : MonoBehaviour {

	/// <summary>
	/// Indexed by challenge level from 0 to 99; the values are stored as text.
	/// </summary>
	public static List<string> listLevel=new List<string>();
	public static List<string> listType=new List<string>();
	public static List<string> listSubtype=new List<string>();
	public static List<string> listBlockCount=new List<string>();
	public static List<string> listTime=new List<string>();
	public static List<string> listProgressReward=new List<string>();
	public static List<string> listTimeReward=new List<string>();
	public static List<string> listMistakeReduce=new List<string>();
	public static List<string> listProgressReduceTime=new List<string>();
	public static List<string> listProgressReduceCount=new List<string>();
	public static List<string> listVictoryBlockCount=new List<string>();
	public static List<string> listReduceRewardBarTimer=new List<string>();
	public GameObject[] _typesOfSingle;
	public GameObject[] _typesOfDouble;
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

	/// <summary>
	/// Set in Awake; the instance that wakes most recently replaces any earlier one.
	/// </summary>
	private static InitUserLevel mInstance;
	public InitUserLevel()
    {
		
	}
	public static InitUserLevel Instance
    {
		get{
			return mInstance;
		}
    }
	public int ChooseBlockType(int levelcount)
    {
		// Cycles through ten picture sets, so level index 23 gives 3.
		return levelcount%10;
    }
	public Sprite[] TypeOfRandomChange(int levelcount)
    {
        // Level index 23 gives 3, which returns spriteOfBoLang; a negative index gives a negative
        // remainder and so returns null.
        switch (ChooseBlockType(levelcount))
        {
            case 0:return spriteOfSeKuai;
            case 1:return spriteOfShuiGuo;
            case 2:return spriteOfTangGuo;
            case 3:return spriteOfBoLang;
            case 4:return spriteOfMaJiang;
            case 5:return spriteOfTaiQiu;
            case 6:return spriteOfGuoQi;
            case 7:return spriteOfJiHe;
            case 8:return spriteOfEC;
            case 9:return spriteOfZiRan;
            default: break;
        }
        return null;
	}
	/// <summary>
	/// The lists are static, so each Awake empties them before it adds the 100 entries again.
	/// </summary>
	void InitLevelData()
	{
		foreach (List<string> list in new List<string>[] { listReduceRewardBarTimer, listSubtype, listBlockCount, listTime, listProgressReward, listTimeReward, listMistakeReduce, listProgressReduceTime, listProgressReduceCount, listVictoryBlockCount })
			list.Clear();
		for(int i=0;i<100;i++){
			// Field A of each level goes into listReduceRewardBarTimer.
			listReduceRewardBarTimer.Add(SaveManager.instance.levelData[i].A.ToString());
			listSubtype.Add(SaveManager.instance.levelData[i].subtype.ToString());
			listBlockCount.Add(SaveManager.instance.levelData[i].blockCount.ToString());
			listTime.Add(SaveManager.instance.levelData[i].time.ToString());
			listProgressReward.Add(SaveManager.instance.levelData[i].progressReward.ToString());
			listTimeReward.Add(SaveManager.instance.levelData[i].timeReward.ToString());
			listMistakeReduce.Add(SaveManager.instance.levelData[i].mistakeReduce.ToString());
			listProgressReduceTime.Add(SaveManager.instance.levelData[i].progressReduceTime.ToString());
			listProgressReduceCount.Add(SaveManager.instance.levelData[i].progressReduceCount.ToString());
			listVictoryBlockCount.Add(SaveManager.instance.levelData[i].victoryBlockCount.ToString());
		}
	}
	void Awake()
    {
		mInstance=this;
		InitLevelData();
	}
	public int[] GetPairType(int pairId)
	{
		// Maps a pair id to two adjacent picture indices, so 2 gives {4,5}; ids outside 0 to 3
		// give null.
		switch(pairId)
		{
			case 0:
				int[] pairTypeOfGrayScale={0,1};
				return pairTypeOfGrayScale;
			case 1:
				int[] pairTypeOfWater={2,3};
				return pairTypeOfWater;
			case 2:
				int[] pairTypeOfCandy={4,5};
				return pairTypeOfCandy;
			case 3:
				int[] pairTypeOfMahJong={6,7};
				return pairTypeOfMahJong;
			default:
				break;
		}
		return null;
	}
	public int GetUniquePairId(int pairId,List<int> pairIdList)
	{
		// A new random id is drawn on every recursive call.
		int randomPairId=UnityEngine.Random.Range(0,4);//0,1,2,3 grayScale,water,candy,mahJong
		// The given pairId is returned as it is if it is not yet used; otherwise random ids are
		// tried until one differs from it and is unused.
		if(!(pairIdList.Contains(pairId)))
		{
			return pairId;
		}
		if(randomPairId!=pairId && !(pairIdList.Contains(randomPairId)))
		{
			return randomPairId;
		}
		return GetUniquePairId(pairId,pairIdList);
	}
	public List<int> GetSubobjectTypeOfSpecial()
	{
		List<int> subobjectList=new List<int>();//0,1,2,3 grayScale,water,candy,mahJong
		List<int> pairIdList=new List<int>();//store a pair pictureId of grayScale,water,candy,mahJong
		// Fills listSubtype entries from whole pairs plus at most one single. With 5: i=0 adds a
		// pair (2 entries), i=1 adds a second, distinct pair (4), i=2 and i=3 add nothing because
		// only 1 slot remains, and i=4, the last, adds one single picture not yet in the list,
		// giving 5.
		for(int i=0;i<int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]);i++)
		{
			int pairId=UnityEngine.Random.Range(0,4);
			if(i==0)
			{
				subobjectList.Add(GetPairType(pairId)[0]);
				subobjectList.Add(GetPairType(pairId)[1]);
				pairIdList.Add(pairId);					
			}
			if(subobjectList.Count<int.Parse(listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]) && i!=0)
			{
				// A pair is added only when at least two slots remain, so an odd count leaves room
				// for one single.
				if((int.Parse(listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode])-(subobjectList.Count))!=1)
				{
					int pairIdUnique=GetUniquePairId(pairId,pairIdList);
					pairIdList.Add(pairIdUnique);
					subobjectList.Add(GetPairType(pairIdUnique)[0]);
					subobjectList.Add(GetPairType(pairIdUnique)[1]);
				}				
				if(i==int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode])-1)//if its the lastest
				{
					int subtypeId=UnityEngine.Random.Range(0,8);
					// Passing i checks indices i-1 down to 0; at this point the list holds exactly
					// i entries, so every earlier pick is compared.
					subobjectList.Add(GetIdForSubType(subtypeId,subobjectList,i,8));
				}
			}
		}
		return subobjectList;
	}
	public List<int> GetSubobjectTypeOfNomal()
	{
		List<int> subobjectList=new List<int>();
		// Fills listSubtype distinct picture indices from 0 to 7; a count of 3 might give {5,0,2}.
		for(int i=0;i<int.Parse(InitUserLevel.listSubtype[StaticVariableInChallengeMode.levelCountOfChallengeMode]);i++)
		{
			int pairId=UnityEngine.Random.Range(0,8);
			if(i==0)
			{
				subobjectList.Add(pairId);
			}
			else
			{
				subobjectList.Add(GetIdForSubType(pairId,subobjectList,i,8));
			}
		}
		return subobjectList;
	}
	public int GetSubTypeUniqueId(int uniqueId)
	{
		// Returns a random index from 0 to 7 other than uniqueId, drawing again on a match.
		int subtype=UnityEngine.Random.Range(0,8);		
		
		if(subtype!=uniqueId)
		{
			return subtype;
		}
		return GetSubTypeUniqueId(uniqueId);		
	}
	public int GetIdForSubType(int subtype,List<int> subobjectlist,int i,int range)
	{
		int idCount=0;
		// Counts how many of the first i entries already equal subtype.
		for(int j=i-1;j>=0;j--)
		{
			if(subtype==subobjectlist[j])
			idCount++;
		}
		if(idCount==0)
		{
			return subtype;
		}
			
		// On a clash, draws a different value and checks it against the same entries, repeating
		// until the value is new.
		return GetIdForSubType(GetSubTypeUniqueId(subtype),subobjectlist,i,range);
	}
	public static int GetUniqueSprite(int spriteType)
	{
		// Returns a random index from 0 to 6 other than spriteType.
		int randomSprite=UnityEngine.Random.Range(0,7);
		if(spriteType!=randomSprite)
		{
			return randomSprite;
		}
		return GetUniqueSprite(spriteType);
	}
}
