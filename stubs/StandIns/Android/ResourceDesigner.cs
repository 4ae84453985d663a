// Stand-in for the base class that Android's build generates for every Resource designer class.
namespace _Microsoft.Android.Resource.Designer;

public class Resource
{
}
