/*
 * Wraps the given SkillInfo in a new SkillModel on each setModel call.
 */
using Message;

public class YanJiuSkillModel  {

    public SkillModel skillMode;

    public void setModel(SkillInfo skillInfo)
    {
        skillMode = new SkillModel(skillInfo);
    }
	
}
