/*
 * Pairs a service object with a display label that ToString returns. When a service is given,
 * isOutService picks the verb before the quoted name; with a null service, a fixed text is used
 * and the name is ignored.
 */
namespace GALRIRIX.UserGroup.UI
{
    class Right
    {
        public string Name { get; set; }
        public object Service { get; set; }

        public Right(string name, object service, bool isOutService)
        {
            if (service != null)
            {
                Name = string.Format("{0} сервис \"{1}\"", (isOutService ? "Использовать" : "Обслуживать"), name);
            }
            else
            {
                Name = "Дополнительные полномочия отсутствуют";
            }
            Service = service;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
