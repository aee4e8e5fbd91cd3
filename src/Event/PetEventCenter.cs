/*
 * Event hub keyed by PetEvent.EventType, carrying an object payload with each notification.
 */
using EvtaRio.Library;

namespace Pet.Event
{
    public class PetEventCenter : EventCenter<PetEvent.EventType, object>
    {
        
    }
}
