namespace VelvaLia.Factory.Api
{
}
