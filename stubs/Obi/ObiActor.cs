// Stand-in for Obi (rope/cloth/fluid physics): the game only names ObiActor as a required component and
// field type, so it is a plain component here; no particles are simulated.
using UnityEngine;

namespace Obi
{
    public class ObiActor : MonoBehaviour
    {
    }
}
