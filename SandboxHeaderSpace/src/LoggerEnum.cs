/*
 * Logger models are numbered from 0; END comes after DNL808, so it equals 4.
 */
namespace SandboxHeaderSpace
{
    public enum LoggerEnum : int
    {
        DNL910 = 0,
        DNL920,
        DNL810,
        DNL808,
        END
    }
}
