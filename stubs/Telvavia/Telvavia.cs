// Stand-in for the Telvavia library that UiPurchase and UiRandomSupport import: nothing in it is
// used, so its three namespaces are declared empty. Compiled into the game (an empty namespace does
// not survive in a separate assembly).
namespace Telvavia { }
namespace Telvavia.Extensions { }
namespace Telvavia.OR { }
