/*
 * Four parameterless lifecycle methods, named like Unity's component callbacks: Awake, Start,
 * Update and Destroy.
 */
namespace Corgi
{
    public interface ICorgiInit
    {
        void Awake();
        void Start();
        void Update();
        void Destroy();
    }
}
