/*
 * Integer flags: YN has N=0 and Y=1; YNS adds all=2.
 */
namespace GARVEDOR.Frame
{
    public enum YN { N = 0, Y = 1 }
    public enum YNS { N = 0, Y = 1, all = 2 }
}
