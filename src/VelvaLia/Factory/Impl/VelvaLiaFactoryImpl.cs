namespace VelvaLia.Factory.Impl
{
}
