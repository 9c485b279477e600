// Stand-in for UnityEngine.Rigidbody (Unity can't be had here): no physics engine and no gravity; a
// force changes the velocity as one physics step of a unit mass would, and the body moves by its
// velocity each frame.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }

        internal override void EngineUpdate()
        {
            transform.position += velocity * Time.deltaTime;
        }
    }
}
