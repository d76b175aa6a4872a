/*
 * Keeps the set of completed tutorial steps and saves it after each change. completeAll only sets
 * a flag that makes isCompleted report true for any id; it adds nothing to the list. setData
 * replaces the in-memory state with loaded data. setData and saveData both do nothing until the
 * base class reports that it is initialized.
 */
using System.Collections.Generic;
using NLib;

/// <summary>
/// Completed tutorial steps by table id; completing them all (a skip) counts every step as done.
/// </summary>
public class UserTutorial : UserBase
{
    private List<int> m_completeIds = new List<int>();
    private bool m_isAllCompleted;

    public bool isAllCompleted => m_isAllCompleted;

    public bool isCompleted(int tableId)
    {
        return m_isAllCompleted || m_completeIds.Contains(tableId);
    }

    public void complete(int tableId)
    {
        // An id that is already held returns here without saving, so the list keeps each id only
        // once.
        if (m_completeIds.Contains(tableId))
        {
            return;
        }

        m_completeIds.Add(tableId);

        saveData();
    }

    public void completeAll()
    {
        m_isAllCompleted = true;

        saveData();
    }

    public override void setData(SerializeData data)
    {
        if (!isInitialized)
        {
            return;
        }

        if (null == data)
        {
            return;
        }

        UserTutorialData.Data userData = data as UserTutorialData.Data;

        // Clearing first makes the loaded ids replace any ids already held instead of adding to
        // them.
        m_completeIds.Clear();
        m_completeIds.AddRange(userData.completeIds);
        m_isAllCompleted = userData.isAllCompleted;
    }

    public override void saveData()
    {
        if (!isInitialized)
        {
            return;
        }

        UserTutorialData.Data data = new UserTutorialData.Data();
        data.completeIds.AddRange(m_completeIds);
        data.isAllCompleted = m_isAllCompleted;

        UserDataSerializer userDataSerializer = new UserDataSerializer();
        userDataSerializer.setData<UserTutorialData, UserTutorialData.Data>(eUserDataKey.Tutorial, data);
    }
}
