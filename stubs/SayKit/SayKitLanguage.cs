// Stand-in for SayKit's SayKitLanguage: a config's language override; holds nothing.
public class SayKitLanguage
{
}
