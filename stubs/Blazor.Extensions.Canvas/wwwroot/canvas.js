// Stand-in for Blazor.Extensions.Canvas's script: runs the queued 2D context calls on a <canvas>.
// Each op is [name, ...args]; ["=", property, value] sets a context property.
export function draw(canvas, ops) {
    const ctx = canvas.getContext('2d');
    for (const [name, ...args] of ops) {
        if (name === '=') ctx[args[0]] = args[1];
        else ctx[name](...args);
    }
}
