/*
 * Declares a Zombie subclass that adds and overrides nothing at all.
 */
using UnityEngine;

public class DogZombie : Zombie
{
}
