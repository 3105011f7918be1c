namespace RootEX_GUI
{
}
