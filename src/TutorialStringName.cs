// The tutorial captions, in the order of StringName.Tutorial_1 ... Tutorial_12
public enum TutorialStringName
{
	Tutorial_1,
	Tutorial_2,
	Tutorial_3,
	Tutorial_4,
	Tutorial_5,
	Tutorial_6,
	Tutorial_7,
	Tutorial_8,
	Tutorial_9,
	Tutorial_10,
	Tutorial_11,
	Tutorial_12
}
