/// <summary>
/// Bait grade names: grade n is the name of bait size n.
/// </summary>
public class eStringGrade
{
    public static string get(int grade)
    {
        return StringHelper.get(eString.Grade0 + grade);
    }
}
