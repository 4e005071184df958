// Stand-in for the game world and its systems (player, skills, camera, tutorial, missions, audio):
// it holds the state that the UI reads, set by the scene; nothing is simulated, drawn or played.
using UnityEngine;

public class World : MonoBehaviour
{
	public static World instance;
	public Player player = new Player();
	public ItemPackage itemPackage = new ItemPackage();
	public ItemConverter itemConverter = new ItemConverter();
	public TamedEntityManager tamedEntityManager = new TamedEntityManager();
	public bool isTutorial;
	public bool isInBossStage;

	void Awake()
	{
		instance = this;
	}

	public void CancelDropItem()
	{
		NewUIPlaying._instance.HideDropPercentage();
	}

	// 把快捷栏该格的物品拿到手上
	public void OnSetItemSelect(int index)
	{
		player.handHolder.item = index < 0 ? null : itemPackage.GetItemPackageEntry(index);
	}
}

public class Player
{
	public SkillManager skillManager = new SkillManager();
	public HandHolder handHolder = new HandHolder();
	public bool isMoving;

	public void StopMove()
	{
		isMoving = false;
	}
}

public enum MagicType
{
	None,
	Fire,
	Ice,
	Thunder,
}

public class SkillManager
{
	public int MaxOxygenLevel = 20;
	public MagicType magicType;
	public MagicType gainType;
	public bool canMount;

	public bool CanUseShootMagic() { return magicType != MagicType.None; }
	public bool CanUseGainMagic() { return gainType != MagicType.None; }
	public bool CanUseMount() { return canMount; }
}

// 冷却比例: 1 = 可以使用
public class HandHolder
{
	public float MagicCoolTimeRatio = 1;
	public float GainCoolTimeRatio = 1;
	public ItemPackageEntry item;
}

public class TamedEntityManager
{
	public int selectedEntity = -1;
}

public class CameraController : MonoBehaviour
{
	public static CameraController instance;
	void Awake() { instance = this; }
}

public class TutorialManager : MonoBehaviour
{
	public static TutorialManager instance;
	public GameObject btSkip;
	public Compound selectedCompound;
	void Awake() { instance = this; }
	public void SelectCompound(Compound c) { selectedCompound = c; }
}

public class MissionController : MonoBehaviour
{
	public static MissionController instance;
	public bool mainMissionFinished;
	public bool rewardClaimed;
	void Awake() { instance = this; }
	public bool HasNotClaimed() { return mainMissionFinished && !rewardClaimed; }
}

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance;
	void Awake() { instance = this; }
	public void PlayButtonSound() { }
}
