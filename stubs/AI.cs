// Stand-in for Unity's navigation (UnityEngine.AI.NavMeshAgent), kept plain: while enabled the agent
// walks its object straight toward the destination at its speed and turns to face where it goes.
using System.Linq;

namespace UnityEngine.AI
{
   public class NavMeshAgent : Behaviour
   {
      Vector3 target;
      bool hasTarget;
      public float speed = 3.5f;

      public Vector3 destination
      {
         get => hasTarget ? target : transform.position;
         set { target = value; hasTarget = true; }
      }

      public bool SetDestination(Vector3 target)
      {
         destination = target;
         return true;
      }

      internal static void StepAll()
      {
         foreach (var agent in Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<NavMeshAgent>()).ToList())
            if (agent != null && agent.enabled && agent.hasTarget) agent.Step();
      }

      void Step()
      {
         Vector3 to = target - transform.position;
         float step = speed * Time.deltaTime;
         if (to.magnitude <= step)
         {
            transform.position = target;
            return;
         }
         transform.position += to.normalized * step;
         var flat = new Vector3(to.x, 0, to.z);
         if (flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
      }
   }
}
