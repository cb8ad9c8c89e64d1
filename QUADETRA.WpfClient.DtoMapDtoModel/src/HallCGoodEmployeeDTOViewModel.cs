/*
 * Holds an employee's id, name and worker number for display; each setter stores the value and
 * then calls RaisePropertyChangedEvent with the property's name.
 */
namespace DtoMapDtoModel
{
    /// <summary>
    /// UI 显示视图
    /// </summary>
    public class HallCGoodEmployeeDTOViewModel : NotifyObject
    {
        /// <summary>
        /// Set through the ViewTag property in the constructor, so RaisePropertyChangedEvent runs
        /// once during construction.
        /// </summary>
        private object viewtag;
        private string id;
        private string name;
        private string workernum;
        public object ViewTag
        {
            get
            {
                return viewtag;
            }
            set
            {
                viewtag = value;
                RaisePropertyChangedEvent("ViewTag");
            }
        }

        public HallCGoodEmployeeDTOViewModel()
        {
            ViewTag = new DynamicViewModel();
        }

        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
                // The name raised is "Id", which differs in case from the "ID" used by
                // HallCGoodDTOViewModel, so code matching on names must use the exact casing of
                // each class.
                RaisePropertyChangedEvent("Id");
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                RaisePropertyChangedEvent("Name");
            }
        }

        public string WorkerNum
        {
            get
            {
                return workernum;
            }
            set
            {
                workernum = value;
                RaisePropertyChangedEvent("WorkerNum");
            }
        }
    }
}
