/*
 * Declares the four lifecycle calls a service implements: start, stop, pause and resume.
 */
namespace dotDCMServiceCore
{
    public interface IService
    {
        void Start();
        void Stop();
        void Pause();
        void Resume();
    }
}
