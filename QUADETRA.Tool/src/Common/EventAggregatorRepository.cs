using Microsoft.Practices.Prism.Events;

namespace LorveZo.Tool.Common
{
    public class EventAggregatorRepository
    {
        public IEventAggregator _eventAggregator;

        public static EventAggregatorRepository _eventRepository = new EventAggregatorRepository();

        public IEventAggregator EventAggregator
        {
            get
            {
                if (_eventAggregator == null)
                {
                    _eventAggregator = new Microsoft.Practices.Prism.Events.EventAggregator();
                }
                return _eventAggregator;
            }
        }

        public void InitialEventAggregator(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public static EventAggregatorRepository Instance
        {
            get { return _eventRepository; }
        }
    }
}
