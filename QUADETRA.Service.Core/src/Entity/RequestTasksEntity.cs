/*
 * Tracks one Task_id string with an int Is_done. The three properties are plain pass-throughs, so
 * marking a task done here means only setting Is_done.
 */
namespace LorveZo.Service.Core.Entity
{
    public class RequestTasksEntity
    {
        private int _id;
        private string _task_id;
        private int _is_done;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Task_id
        {
            set { _task_id = value; }
            get { return _task_id; }
        }
        public int Is_done
        {
            set { _is_done = value; }
            get { return _is_done; }
        }
    }
}
