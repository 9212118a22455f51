namespace GameEngine.Component
{
}
