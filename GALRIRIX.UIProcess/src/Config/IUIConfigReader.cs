/*
 * Resolves UI configuration by key (controllers, states, layouts, views, pages and tasks) and
 * supplies the default layout, the default state and the start task name.
 */
namespace GALRIRIX.UIProcess.Config
{
    public interface IUIConfigReader
    {
        ObjectTypeVO GetControllerVO(string key);

        ObjectTypeVO GetStateVO(string key);

        ObjectTypeVO GetLayoutVO(string key);

        ViewVO GetViewVO(string key);

        PageVO GetPageVO(string key);

        TaskVO GetTaskVO(string key);

        ObjectTypeVO GetDefaultLayout();

        ObjectTypeVO GetDefaultState();

        string GetStartTaskName();
    }
}
