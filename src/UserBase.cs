using NLib;

/// <summary>
/// One part of the user's data: initialized after the tables, then handed its saved data.
/// </summary>
public abstract class UserBase
{
    public bool isInitialized { get; private set; }

    public virtual void initialize()
    {
        isInitialized = true;
    }

    public abstract void setData(SerializeData data);

    public abstract void saveData();
}
