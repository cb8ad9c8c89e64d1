namespace Kitchen.Model.ISMode
{
    public class MRegister
    {
        string Device_sid { get; set; }
        string IP { get; set; }
        string Port { get; set; }
    }
}
