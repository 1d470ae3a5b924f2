/// <summary>Grades 0 to 4; the names are localization keys ("grade_" + name). rookie is the reset grade, grade 0.</summary>
public enum en_gunnersGrade
{
	initial,
	rookie = initial,
	advanced,
	excellent,
	deity,
	god
}
