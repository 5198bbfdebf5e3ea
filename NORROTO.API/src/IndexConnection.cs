namespace NORROTO.API
{
}
