// Stand-in of the panel SDK's message bus (Ixdalin.Security.SDK._Internal.Services): one Rx subject per
// message type. Publish delivers synchronously to every subscriber of that type.
using System;
using System.Collections.Concurrent;
using System.Reactive.Subjects;

namespace Ixdalin.Security.SDK._Internal.Services
{
    public class MessageBus
    {
        private readonly ConcurrentDictionary<Type, object> _subjects = new ConcurrentDictionary<Type, object>();

        public void Publish<T>(T message)
        {
            SubjectOf<T>().OnNext(message);
        }

        public IObservable<T> GetEvent<T>()
        {
            return SubjectOf<T>();
        }

        private ISubject<T> SubjectOf<T>()
        {
            return (ISubject<T>)_subjects.GetOrAdd(typeof(T), _ => Subject.Synchronize(new Subject<T>()));
        }
    }
}
