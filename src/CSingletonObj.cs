/// <summary>
/// Lazily builds one shared T per closed generic type with new(); the check repeated inside the
/// lock keeps concurrent first reads from creating two instances.
/// </summary>
public class CSingletonObj<T> where T : class, new()
{
    private static T uniqueInstance = null;
    private static readonly object padlock = new object();

    public static T Inst
    {
        get
        {
            if (uniqueInstance == null)
            {
                lock (padlock)
                {
                    if (uniqueInstance == null)
                    {
                        uniqueInstance = new T();
                    }
                }
            }

            return uniqueInstance;
        }
    }
}
