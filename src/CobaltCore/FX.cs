/*
 * Base class for timed effects. Update calls Start while age is still zero, then advances age by
 * frame time; IsDone becomes true once age passes 1.
 */
using FSPRO;

namespace CobaltCore
{
    public class FX
    {
        public double age = 0;
        public bool IsDone => age > 1;
        
        public virtual void Start(G g)
        {

        }

        public virtual void Update(G g)
        {
            if (age == 0)
                Start(g);
            age += g.dt;
        }

        public virtual void Render(G g, Vec v) { }
    }
}
