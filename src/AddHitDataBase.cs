/// <summary>
/// Holds one awakening skill kind with its critical value and rate; the int arguments are stored in
/// float properties, and IsSpecial, once set, stays true.
/// </summary>
public class AddHitDataBase {
	public float val{get;private set;}
	public float per{get;private set;}
	public bool IsSpecial{ get; private set; }
	public SkillFixingBase.AWAKENING_SKILL_KIND awakeningKind { get; private set; }
	
	public void SetAwakeningData(SkillFixingBase.AWAKENING_SKILL_KIND kind, int criticalVal, int criticalPar)
	{
		this.awakeningKind = kind;
		this.val = criticalVal;
		this.per = criticalPar;
	}
	
	public void SetIsSpecial()
	{
		this.IsSpecial = true;
	}
	
}
