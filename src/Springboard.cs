/*
 * Bounces any rigidbody that hits it, launching it along its incoming direction mirrored across
 * the board's up axis.
 */
using UnityEngine;

public class Springboard : Entity
{
    public float Multiplier = 1;
    public float MinSpeed = 300;
    public float MaxSpeed = 1500;

    private void OnCollisionEnter(Collision other)
    {
        // Get the rigidbody
        Rigidbody body = other.collider.rigidbody;

        // Colliders without their own body use their parent's.
        if (body == null && other.collider.transform.parent != null)
        {
            body = other.collider.transform.parent.rigidbody;
        }

        // If this has not a rigidbody, return
        if (body == null)
        {
            return;
        }

        // Calculate the force vector
        float speed = other.relativeVelocity.magnitude;
        Vector3 force = Vector3.Reflect(other.relativeVelocity / speed, transform.up);
        // Example: an impact of 200 with Multiplier 1 is raised to MinSpeed 300; VelocityChange
        // then applies it without regard to mass.
        speed = Mathf.Clamp(Multiplier * speed, MinSpeed, MaxSpeed);

        force *= speed;

        // Apply it
        body.AddForce(force, ForceMode.VelocityChange);

        // Effect and sound
        Sound.Play(SoundName.Trampoline);
        Sprite.PlayAnim(0);
        SpriteShadow.PlayAnim(0);

        // The hero also shows its cry animation and counts a bounce achievement.
        if (other.gameObject.tag == "hero")
        {
            Hero hero = other.gameObject.GetComponent(typeof(Hero)) as Hero;
            hero.PlayCryAnimation();

            Achievements.Trigger_Bounce();
        }
    }
}
