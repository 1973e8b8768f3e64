using System;
using System.Reflection;
using System.Threading.Tasks;
using Xunit;

namespace Tests.Parcoursplaner
{
    public class AnimationTests
    {
        public class Fenster
        {
            public int Platz { get; set; }
        }

        [Fact]
        public void MovingForwardReachesTheTargetWithShortPauses()
        {
            // Loaded by name, with a throw if the type is absent; CreateInstance is allowed a
            // non-public constructor.
            Type s = Assembly.Load("Parcoursplaner").GetType("A.S", true);
            object animation = Activator.CreateInstance(s, true);
            // The overload is picked by its exact parameter list.
            MethodInfo nachVorn = s.GetMethod("sortiereNachVorn", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(object), typeof(string), typeof(int), typeof(double), typeof(int) }, null);
            var fenster = new Fenster { Platz = 1 };

            // Slope 1 and a pause factor of 1 ms per step: the bell curve keeps each pause below 5 ms.
            Task lauf = Task.Run(() => nachVorn.Invoke(animation, new object[] { fenster, "Platz", 3, 1.0, 1 }));

            // Bounded at 10 s, so an animation that never reaches its target fails instead of
            // hanging.
            Assert.True(lauf.Wait(TimeSpan.FromSeconds(10)));
            Assert.Equal(3, fenster.Platz);
        }
    }
}
