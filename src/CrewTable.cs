/// <summary>
/// Holds the crew rows, each with a skin and a gold bonus rate.
/// </summary>
public class CrewTable : Table<CrewRow> { }
