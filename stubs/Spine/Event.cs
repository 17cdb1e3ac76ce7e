// Stand-in for spine-csharp's Event and EventData (Spine is not here).
namespace Spine
{
    public class EventData
    {
        public EventData(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Event
    {
        public Event(string name, int intValue)
        {
            Data = new EventData(name);
            Int = intValue;
        }

        public EventData Data { get; private set; }

        public int Int;
    }
}
