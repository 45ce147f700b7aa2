using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TouhouCardEngine
{
    /// <summary>
    /// A question the game asks a player; the game waits until it is answered or cancelled.
    /// </summary>
    public class Request
    {
        public int playerId;
        public string type;
        public object[] options;
        public int count = 1;
        public string title;
        internal TaskCompletionSource<object> source = new TaskCompletionSource<object>(TaskCreationOptions.None);
        public Task<object> task => source.Task;
        public override string ToString() => $"{type}({playerId})";
    }

    /// <summary>
    /// Holds the game's open requests and hands each answer to the one that waits for it.
    /// A cancelled request answers null.
    /// </summary>
    public class AnswerManager
    {
        public Task<object> ask(Request request)
        {
            requests.Add(request);
            return request.task;
        }
        public Request[] getRequests() => requests.ToArray();
        public Request[] getRequests(int playerId) => requests.Where(r => r.playerId == playerId).ToArray();
        public bool answer(Request request, object response)
        {
            if (!requests.Remove(request))
                return false;
            request.source.TrySetResult(response);
            return true;
        }
        public void cancel(IEnumerable<Request> toCancel)
        {
            foreach (var request in toCancel.ToArray())
            {
                if (requests.Remove(request))
                    request.source.TrySetResult(null);
            }
        }
        public void cancelAll() => cancel(requests);
        readonly List<Request> requests = new List<Request>();
    }
}
