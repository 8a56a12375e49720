// Stand-in for Spine (spine-csharp): Event, a named event fired by an animation's timeline.
namespace Spine
{
    public class Event
    {
        public Event(float time, string name)
        {
            Time = time;
            Name = name;
        }

        public float Time { get; private set; }
        public string Name { get; private set; }

        public override string ToString() { return Name; }
    }
}
