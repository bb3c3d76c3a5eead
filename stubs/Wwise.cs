// Stand-in for the Wwise sound engine: no audio here, so posting an event writes it out.
using System;

namespace AK.Wwise;

public class Event(string name)
{
  public void Post(UnityEngine.GameObject gameObject) => Console.WriteLine($"Sound {name} posted on {gameObject.name}");
}
