using System.Collections.Generic;

/// <summary>
/// Counts the records of each daily task type.
/// </summary>
public class DailyTaskController {

    public enum Type {
        KILL_ZOMBIE,
        HEADSHOT
    }

    public Dictionary<Type, int> records = new Dictionary<Type, int>();

    public void addTaskRecord(Type type) {
        records.TryGetValue(type, out int count);
        records[type] = count + 1;
    }
}
